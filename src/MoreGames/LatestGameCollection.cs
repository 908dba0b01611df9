/*
 * The more-games list as XmlSerializer reads it, with its default names:
 * <LatestGameCollection><GameInfoCollection><GameInfo><Identifier/><ImageURLs><string/></ImageURLs>
 * <StoreInfoCollection><StoreInfo><Name/><URL/></StoreInfo></StoreInfoCollection></GameInfo>
 * </GameInfoCollection></LatestGameCollection>.
 */
using UnityEngine.Events;

namespace MoreGames
{
    /// <summary>
    /// A non-generic subclass, so an event that hands listeners one string can be held in a
    /// serialized field.
    /// </summary>
    [System.Serializable]
    public class UnityEventOpenLink : UnityEvent<string>
    {
    }

    [System.Serializable]
    public class LatestGameCollection
    {
        public GameInfo[] GameInfoCollection;
    }

    [System.Serializable]
    public class GameInfo
    {
        public string Identifier;
        /// <summary>
        /// Each URL is one string element inside ImageURLs.
        /// </summary>
        public string[] ImageURLs;
        /// <summary>
        /// Each store entry pairs a Name with a URL.
        /// </summary>
        public StoreInfo[] StoreInfoCollection;
    }

    [System.Serializable]
    public class StoreInfo
    {
        public string Name;
        public string URL;
    }
}
