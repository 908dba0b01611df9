/*
 * Checks two features through the World test base. Finishing park level 0 pays the reward maximum
 * the first time and the minimum after that, and a level outside the reward table pays nothing.
 * Cars round-trip through the XML Converter, and TestXmlUtils logs the loaded cars within one
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using XMLUtils;
using Xunit;

public class BuildTests : World
{
    [Fact]
    public void FirstFinishPaysMaxThenMinAndNothingOutOfRange()
    {
        var values = ScriptableObject.CreateInstance<GameValues>();
        values.DefaultMoney = 50;
        values.ParkOdulPara = new[] { new OdulParaMiktar { Max = 100, Min = 10 } };
        var game = Add<GameController>();
        game._GameValues = values;
        game.MoneyPark = Add<Text>();

        // The first finish adds Max to DefaultMoney (50 + 100 = 150) and shows 100; the second
        // adds only Min, giving 160.
        game.Event_LevelFinished(LevelType.PARK, 0);
        Assert.Equal(150, PlayerPrefs.GetInt(GameStorage.KEY_MONEY));
        Assert.Equal("100", game.MoneyPark.text);
        game.Event_LevelFinished(LevelType.PARK, 0);
        Assert.Equal(160, PlayerPrefs.GetInt(GameStorage.KEY_MONEY));
        // ParkOdulPara has a single entry, so level 1 has no reward: the text reads "0" and the
        // stored money stays at 160.
        game.Event_LevelFinished(LevelType.PARK, 1);
        Assert.Equal("0", game.MoneyPark.text);
        Assert.Equal(160, PlayerPrefs.GetInt(GameStorage.KEY_MONEY));
    }

    [Fact]
    public void XmlRoundTripsAndTestXmlUtilsLogsTheCars()
    {
        var cars = new CarCollection { Car = new[] { new Car { StockNumber = "1", Make = "Ford", Model = "Ka" } } };
        string xml = Converter.Serialize(cars);
        Assert.Equal("Ka", Converter.Deserialize<CarCollection>(xml).Car[0].Model);
        // The truncated document must make Deserialize throw rather than return a partial
        // collection.
        Assert.ThrowsAny<System.Exception>(() => Converter.Deserialize<CarCollection>("<CarCollection><Cars>"));

        // TextAsset carries the serialized XML, and one Host.Frame is enough for TestXmlUtils to
        // log the array type with its length of 1.
        Add<TestXmlUtils>().textAsset = new TextAsset(xml);
        Host.Frame();
        Assert.Contains("XMLUtils.CarCollection: XMLUtils.Car[]: 1", Logs);
    }
}
