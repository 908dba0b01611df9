/*
 * XmlSerializer model for test data, read in the form
 * <CarCollection><Cars><Car><StockNumber/><Make/><Model/></Car></Cars></CarCollection>.
 */
using System.Xml.Serialization;

namespace XMLUtils
{
    [System.Serializable]
    public class Car
    {
        [XmlElement("StockNumber")]
        public string StockNumber { get; set; }

        [XmlElement("Make")]
        public string Make { get; set; }

        [XmlElement("Model")]
        public string Model { get; set; }
    }

    [XmlRoot("CarCollection")]
    [System.Serializable]
    public class CarCollection
    {
        [XmlArray("Cars"), XmlArrayItem(typeof(Car), ElementName = "Car")]
        public Car[] Car { get; set; }
    }
}
