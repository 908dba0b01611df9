/*
 * Tests MoreGameController, which downloads an XML list of games, caches their pictures and shows
 * them in a RawImage, plus SimpleWiggleAnimation. The constructor points
 * Application.persistentDataPath at a fresh temp folder and writes a two-game list whose picture
 * files contain their own names, so a shown texture's bytes tell which picture it is. Dispose
 * deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MoreGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreGamesTests : World, IDisposable
{
    /// <summary>
    /// A unique folder per test instance, so no run sees another's cache.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "more-" + Guid.NewGuid());
    readonly string list;
    string Cache => dir + "/LatestGamesImages";

    public MoreGamesTests()
    {
        Application.persistentDataPath = dir;
        Directory.CreateDirectory(dir);
        // Each picture file holds its own name, and the list refers to it by file URL.
        string Pic(string name) { File.WriteAllText(dir + "/" + name, name); return new Uri(dir + "/" + name).AbsoluteUri; }
        string Game(string id, string store, params string[] pics) =>
            "<GameInfo><Identifier>" + id + "</Identifier><ImageURLs>" + string.Concat(pics.Select(p => "<string>" + Pic(p) + "</string>"))
            + "</ImageURLs><StoreInfoCollection><StoreInfo><Name>iOS</Name><URL>ios</URL></StoreInfo>" + store + "</StoreInfoCollection></GameInfo>";
        // Game a has pictures A0 and A1 and an Android store entry; game b has only B0 and only
        // the iOS entry.
        File.WriteAllText(dir + "/list.xml", "<LatestGameCollection><GameInfoCollection>"
            + Game("a", "<StoreInfo><Name>Android</Name><URL>market://a</URL></StoreInfo>", "A0", "A1") + Game("b", "", "B0")
            + "</GameInfoCollection></LatestGameCollection>");
        list = new Uri(dir + "/list.xml").AbsoluteUri;
    }

    public new void Dispose()
    {
        base.Dispose();
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// The object starts inactive so every field is set before the component starts up, then it is
    /// activated and frames are pumped every 5 ms until IsDownloading clears or 2000 rounds pass.
    /// </summary>
    static MoreGameController Start(string url, int period = 60000)
    {
        var go = Go("more");
        go.SetActive(false);
        var c = go.AddComponent<MoreGameController>();
        c.DownloadXMLURL = url;
        c.SecondKey = "k";
        c.CheckPeriod = period;
        c.DestinationImage = Add<RawImage>();
        go.SetActive(true);
        for (int i = 0; i < 2000 && c.IsDownloading; i++)
        {
            Thread.Sleep(5);
            Host.Frame();
        }
        return c;
    }

    /// <summary>
    /// Reading the bytes as text works because each picture file holds only its name.
    /// </summary>
    static string Shown(MoreGameController c) =>
        c.DestinationImage.texture is Texture2D t ? Encoding.UTF8.GetString(t.bytes) : null;

    [Fact]
    public void DownloadsCachesCyclesPicturesAndGamesAndOpensTheAndroidLink()
    {
        var c = Start(list);
        Assert.Equal("A0", Shown(c));
        Assert.Equal(Color.white, c.DestinationImage.color);
        // Cached pictures are named id-index_SecondKey.png.
        Assert.Equal(new[] { "a-0_k.png", "a-1_k.png", "b-0_k.png" }, Directory.GetFiles(Cache).Select(Path.GetFileName).OrderBy(n => n));

        UnityEngine.Object.Destroy(c.gameObject);
        // The list is unreachable here, so what is shown comes from the cache the first run left.
        c = Start("file:///nowhere/list.xml");
        Assert.Equal("A1", Shown(c));
        string opened = null;
        // Opening game a yields its Android URL, not the iOS one.
        c.OpenLinkListeners.AddListener(u => opened = u);
        c.UI_EVENT_OpenCurrentGameURL();
        Assert.Equal("market://a", opened);
        // NextImage steps through every picture of every game and wraps: A1, B0, then A0.
        c.NextImage();
        Assert.Equal("B0", Shown(c));
        c.NextImage();
        Assert.Equal("A0", Shown(c));
    }

    [Fact]
    public void FailedListKeepsTheCacheFiftyFilesEmptyTheFolderAnEmptyListEnds()
    {
        UnityEngine.Object.Destroy(Start(list).gameObject);
        // A failed download with period 0 still keeps the three cached files.
        var c = Start("file:///nowhere/list.xml", 0);
        Assert.Equal("A1", Shown(c));
        Assert.Equal(3, Directory.GetFiles(Cache).Length);
        UnityEngine.Object.Destroy(c.gameObject);

        // 47 junk files bring the cache to 50; the next successful download leaves only the three
        // current pictures.
        for (int i = 0; i < 47; i++)
            File.WriteAllText(Cache + "/junk" + i, "");
        c = Start(list);
        Assert.Equal("A0", Shown(c));
        Assert.Equal(3, Directory.GetFiles(Cache).Length);
        UnityEngine.Object.Destroy(c.gameObject);

        // A list with no games ends the download.
        File.WriteAllText(dir + "/empty.xml", "<LatestGameCollection />");
        Assert.False(Start(new Uri(dir + "/empty.xml").AbsoluteUri, 0).IsDownloading);
    }

    [Fact]
    public void WiggleMovesItsObjectEveryWaitSeconds()
    {
        // With wait 1 the object has not moved after 0.5 seconds, has moved by 1.1 seconds, and
        // stays within 0.7 of the origin.
        var wiggle = Add<SimpleWiggleAnimation>();
        wiggle.wait = 1;
        Host.Frame();
        Vector3 first = wiggle.transform.localPosition;
        Frames(5, 0.1f);
        Assert.Equal(first, wiggle.transform.localPosition);
        Frames(6, 0.1f);
        Assert.NotEqual(first, wiggle.transform.localPosition);
        Assert.True(wiggle.transform.localPosition.magnitude <= 0.7f);
    }
}
