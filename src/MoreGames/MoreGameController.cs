/*
 * Shows a cached promotion picture for another game, cycling through each game's pictures, and
 * opens that game's Android store link when tapped. On start it restores state from PlayerPrefs,
 * either showing the next cached picture or downloading a fresh XML list. A download saves every
 * listed picture under the persistent data path and only then resumes display. All prefs keys and
 * file names carry SecondKey, so several controllers can keep separate caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using XMLUtils;

namespace MoreGames
{
	public class MoreGameController : MonoBehaviour
    {
        #region CONSTANTS
        /// <summary>
        /// Every key passes through GetKey before use, so the stored name gets "_" plus SecondKey
        /// appended.
        /// </summary>
        private const string KEY_LATEST_GAMES_XML = "KEY_LGS_XML";
        private const string KEY_LAST_CHECK = "KEY_LGS_LastCheck";
        private const string KEY_LAST_GAME_INDEX = "KEY_LGS_GameIndex";
        private const string KEY_LAST_GAME_PICTURE_INDEX = "KEY_LGS_GamePictureIndex";
        #endregion
         

        public string DownloadXMLURL;
        public string SecondKey;
        [Tooltip("Milisecond")]
        public int CheckPeriod = 24 * 60 * 60 * 1000;



        /// <summary>
        /// Non-null while RoutineDownload runs; Download checks it so that only one download
        /// happens at a time.
        /// </summary>
        private Coroutine routineDonwloader;
		public LatestGameCollection LatestGameCollection;
        private DateTime lastDownload;


        public RawImage DestinationImage;
        public Color visibleColor = Color.white;
        public UnityEventOpenLink OpenLinkListeners;


        /// <summary>
        /// Current position in the game list and in that game's pictures, saved to PlayerPrefs on
        /// every change.
        /// </summary>
        private int LastShowedGameIndex;
        private int LastShowedGamePictureIndex;

        private GameInfo CurrentGameInfo
        {
            get
            {
                if (LatestGameCollection == null)
                    return null;

                if (LatestGameCollection.GameInfoCollection == null)
                    return null;

                if (LatestGameCollection.GameInfoCollection.Length == 0)
                    return null;

                GameInfo result = null;
                // Out-of-range stored indices, for instance from an older and longer list, give
                // null instead of throwing.
                if (LatestGameCollection.GameInfoCollection.Length > LastShowedGameIndex
                    && 0 <= LastShowedGameIndex)
                {
                    result = LatestGameCollection.GameInfoCollection[LastShowedGameIndex];
                }

                return result;
            }
        }

        private StoreInfo CurrentStoreInfo
        {
            get
            {
                GameInfo currentGameInfo = CurrentGameInfo;
                if (currentGameInfo == null)
                    return null;

                if (currentGameInfo.StoreInfoCollection == null)
                    return null;

                // Picks the first store entry named exactly "Android", or null when there is none.
                return currentGameInfo.StoreInfoCollection.Where(s => s.Name == "Android").FirstOrDefault();
            }
        }

		private void Awake()
		{
            if (PlayerPrefs.HasKey(GetKey(KEY_LAST_CHECK)))
            {
            	lastDownload = DateTime.Parse(PlayerPrefs.GetString(GetKey(KEY_LAST_CHECK)));
            }
            else
            {
                // Without a saved check time, lastDownload goes CheckPeriod + 1 ms into the past,
                // so NeedToRecheck is true at once.
                lastDownload = DateTime.Now.AddMilliseconds(-CheckPeriod - 1);
            }

            if (PlayerPrefs.HasKey(GetKey(KEY_LAST_GAME_INDEX)))
            {
                LastShowedGameIndex = PlayerPrefs.GetInt(GetKey(KEY_LAST_GAME_INDEX));
            }
            else
            {
                LastShowedGameIndex = 0;
            }
            if (PlayerPrefs.HasKey(GetKey(KEY_LAST_GAME_PICTURE_INDEX)))
            {
                LastShowedGamePictureIndex = PlayerPrefs.GetInt(GetKey(KEY_LAST_GAME_PICTURE_INDEX));
            }
            else
            {
                LastShowedGamePictureIndex = 0;
            }
            
            // Runs before the cached XML is read: a clear-out also deletes that XML key, so HasKey
            // fails and NeedToRecheck forces a new download.
            ClearIfTooMuchFile();
            
            bool loadFiles = NeedToRecheck;
            if (PlayerPrefs.HasKey(GetKey(KEY_LATEST_GAMES_XML)))
            {
            	try
            	{
            		LatestGameCollection = Converter.Deserialize<LatestGameCollection>(PlayerPrefs.GetString(GetKey(KEY_LATEST_GAMES_XML)));
            	}
            	catch (Exception e)
            	{
            		Debug.LogError(e);
            		// A cached list that cannot be parsed forces a download even when the check
            		// period has not run out.
            		loadFiles = true;
            	}
            }
            
            // Keeps the image fully transparent until NextImage loads a real picture into it.
            DestinationImage.color = new Color(1, 1, 1, 0);
            // Downloads when the list is stale, unreadable, or missing any of its picture files;
            // otherwise it shows the next cached picture.
            if ( (loadFiles || !CheckDownloadedFilesIntegrity()))
            {
            	Download();
            }
            else
            {
                NextImage();
            }
            
        }

        private string GetKey(string key)
        {
            return key + "_" + SecondKey;
        }

        [ContextMenu("Download")]
		public void Download()
		{
			if (null != routineDonwloader)
				return;

			routineDonwloader = StartCoroutine(RoutineDownload());
		}

        [ContextMenu("Next Image")]
        public void NextImage()
        {
            if (LatestGameCollection == null)
                return;

            if (LatestGameCollection.GameInfoCollection == null)
                return;
            if (LatestGameCollection.GameInfoCollection.Length == 0)
                return;
            
            GameInfo gameInfo = CurrentGameInfo;
            Texture2D texture = null;
            
            if (gameInfo == null)
                return;

            bool toNextInfo = false;
            // Moves to the next picture and wraps to the next game, then to game 0. Example with
            // two games, the first having three URLs: game 0, picture 2 becomes picture 3, which
            // is not below 3, so the result is game 1, picture 0.
            LastShowedGamePictureIndex++;
            if (gameInfo.ImageURLs == null)
            {
                toNextInfo = true;
            }
            else if (LastShowedGamePictureIndex >= gameInfo.ImageURLs.Length)
            {
                toNextInfo = true;
            }

            if (toNextInfo)
            {
                LastShowedGamePictureIndex = 0;
                LastShowedGameIndex++;
                if (LastShowedGameIndex >= LatestGameCollection.GameInfoCollection.Length)
                {
                    LastShowedGameIndex = 0;
                }
            }
            
            PlayerPrefs.SetInt(GetKey(KEY_LAST_GAME_INDEX), LastShowedGameIndex);
            PlayerPrefs.SetInt(GetKey(KEY_LAST_GAME_PICTURE_INDEX), LastShowedGamePictureIndex);


            // Fetched again because the game index may have moved.
            gameInfo = CurrentGameInfo;
            if (gameInfo == null)
                return;


            if (null != DestinationImage)
            {
                string path = GetImagePath(gameInfo, LastShowedGamePictureIndex, SecondKey);
                // A missing file leaves the current texture and colour unchanged.
                if (File.Exists(path))
                {
                    try
                    {
                        texture = LoadImageFromFile(path);

                        DestinationImage.texture = texture;
                        DestinationImage.color = visibleColor;
                        
                        Debug.Log("NextImage");
                    }
                    catch (System.Exception exc)
                    {
                        Debug.LogException(exc);
                    }
                }
            }
        }

		public void UI_EVENT_NextImage()
		{
			NextImage();
		}

		public void UI_EVENT_Reset()
		{
			LatestGameCollection = null;
			// Only the in-memory list and the stored XML are cleared; the images and the check
			// time stay.
			PlayerPrefs.SetString(GetKey(KEY_LATEST_GAMES_XML), null);
		}

        [ContextMenu("Open URL")]
        public void UI_EVENT_OpenCurrentGameURL()
        {
            StoreInfo storeInfo = CurrentStoreInfo;

            // Nothing is sent when there are no listeners, no Android entry, or an empty URL.
            if (null != OpenLinkListeners && storeInfo != null && !string.IsNullOrEmpty(storeInfo.URL))
            {
                OpenLinkListeners.Invoke(storeInfo.URL);
            }
        }

		public bool IsDownloading
		{
			get
			{
				return null != routineDonwloader;
			}
		}

		public bool NeedToRecheck
		{
			get
			{
				return (DateTime.Now - lastDownload).TotalMilliseconds > CheckPeriod;
			}
		}

		/// <summary>
		/// Fetches the XML list, stores it with the check time, and resets the position. It then
		/// downloads all pictures at the same time and waits until each one has finished before
		/// showing the first.
		/// </summary>
		private IEnumerator RoutineDownload()
		{
			WWW www = new WWW(DownloadXMLURL);
			yield return www;
			
			// If the network fails, the old list and files are kept and the display simply moves
			// on.
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
                routineDonwloader = null;
                NextImage();
                yield break;
			}

            // Removes only this controller's pictures, those ending in "_" + SecondKey + ".png",
            // before the new list is parsed.
            ClearPreviousImages(SecondKey);
			
			string xmlString = null;
			try
			{
				xmlString = System.Text.Encoding.UTF8.GetString(www.bytes);
				LatestGameCollection = Converter.Deserialize<LatestGameCollection>(xmlString);
			}
			catch (System.Exception e)
			{
                routineDonwloader = null;
				Debug.LogError(e);
				yield break;
			}

			lastDownload = DateTime.Now;
			PlayerPrefs.SetString(GetKey(KEY_LAST_CHECK), lastDownload.ToString());
			PlayerPrefs.SetString(GetKey(KEY_LATEST_GAMES_XML), xmlString);

            LastShowedGameIndex = 0;
            // -1 makes the NextImage call at the end step to picture 0 of game 0.
            LastShowedGamePictureIndex = -1;
            PlayerPrefs.SetInt(GetKey(KEY_LAST_GAME_INDEX), LastShowedGameIndex);
            PlayerPrefs.SetInt(GetKey(KEY_LAST_GAME_PICTURE_INDEX), LastShowedGamePictureIndex);
            
            if (LatestGameCollection != null)
            {
                
                DirectoryInfo directory = new DirectoryInfo(ImageDirectoryPath);
                if (!directory.Exists)
                {
                    directory.Create();
                }
                
                Debug.Log(ImageDirectoryPath);
                
                
                List<Coroutine> CoroutineCollection = new List<Coroutine>();
                
                if (LatestGameCollection.GameInfoCollection != null)
                {
                    
                    foreach (GameInfo gameInfo in LatestGameCollection.GameInfoCollection)
                    {
                        if (gameInfo.ImageURLs != null)
                        {
                            int index = 0;
                            foreach (string imageURL in gameInfo.ImageURLs)
                            {
                                if (!string.IsNullOrEmpty(imageURL))
                                {
                                    // The index counts only non-empty URLs; a null path means the
                                    // identifier would place the file outside the image folder,
                                    // and that URL is skipped.
                                    string path = GetImagePath(gameInfo, index ++, SecondKey);
                                    if (path == null)
                                    {
                                        continue;
                                    }
                                    Coroutine c = StartCoroutine(RoutineDownloadAndSaveImage(path, imageURL));
                                    
                                    CoroutineCollection.Add(c);
                                }
                            }
                        }
                    }

                    // Waits for the downloads one after another, so the whole wait lasts as long
                    // as the slowest download.
                    foreach (Coroutine c in CoroutineCollection)
                    {
                        yield return c;
                    }
                    routineDonwloader = null;
                    NextImage();
                }
                
            }
            routineDonwloader = null;
		}

		/// <summary>
		/// Returns false as soon as an expected picture file is missing. With no list loaded it
		/// returns true, since there is nothing to check.
		/// </summary>
		private bool CheckDownloadedFilesIntegrity()
		{
			if (LatestGameCollection != null)
            {
                DirectoryInfo directory = new DirectoryInfo(ImageDirectoryPath);
                if (!directory.Exists)
                {
                    directory.Create();
                }

                if (LatestGameCollection.GameInfoCollection != null)
                {
                    foreach (var gameInfo in LatestGameCollection.GameInfoCollection)
                    {
                        if (gameInfo.ImageURLs != null)
                        {
                            int index = 0;
                            foreach (string imageURL in gameInfo.ImageURLs)
                            {
                                if (!string.IsNullOrEmpty(imageURL))
                                {
                                    var path = GetImagePath(gameInfo, index ++, SecondKey);
                                    if (path != null && !File.Exists(path))
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        
            return true;
		}

        /// <summary>
        /// Once the shared folder holds 50 or more files of any key, it empties the folder
        /// completely.
        /// </summary>
        private void ClearIfTooMuchFile()
        {
            DirectoryInfo directory = new DirectoryInfo(ImageDirectoryPath);
            if (!directory.Exists)
            {
                directory.Create();
            }
            if (!directory.Exists)
            {
                return;
            }

            FileInfo[] files = directory.GetFiles();
            if (files == null)
                return;

            if (files.Length < 50)
                return;

            ClearPreviousImagesAll();
        }

		[ContextMenu("Clear Previous Images")]
		private void ClearPreviousImages(string secondKey)
		{
			DirectoryInfo directory = new DirectoryInfo(ImageDirectoryPath);
            if (!directory.Exists)
            {
                directory.Create();
            }
            if (!directory.Exists)
            {
                return;
            }
                
            FileInfo[] fileInfos = directory.GetFiles();
            foreach (var fileInfo in fileInfos)
            {
                if (fileInfo.Name.EndsWith("_" + secondKey + ".png"))
                {
                    fileInfo.Delete();
                }
            }
            
            Cleared();
		}
		
		[ContextMenu("Clear All Previous Images")]
		private void ClearPreviousImagesAll()
		{
			DirectoryInfo directory = new DirectoryInfo(ImageDirectoryPath);
            if (!directory.Exists)
            {
                directory.Create();
            }
            if (!directory.Exists)
            {
                return;
            }

            FileInfo[] fileInfos = directory.GetFiles();
            foreach (var fileInfo in fileInfos)
            {
                fileInfo.Delete();
            }

            // The folder is shared by every controller, so each one in the scene is marked stale
            // and loses its cached XML.
            MoreGameController [] moreGameControllers = GameObject.FindObjectsOfType<MoreGameController >();
            foreach (var moreGameController in moreGameControllers)
            {
                moreGameController.Cleared();
            }
		}
        
        /// <summary>
        /// Backdates the check time by CheckPeriod + 1 ms and removes the stored XML, so the next
        /// start downloads again.
        /// </summary>
        void Cleared()
        {
            lastDownload = DateTime.Now.AddMilliseconds(-CheckPeriod - 1);

            PlayerPrefs.SetString(GetKey(KEY_LAST_CHECK), lastDownload.ToString());

            if (PlayerPrefs.HasKey(GetKey(KEY_LATEST_GAMES_XML)))
            {
                PlayerPrefs.DeleteKey(GetKey(KEY_LATEST_GAMES_XML));
			}
        }

        static string ImageDirectoryPath
        {
            get
            {
                return Application.persistentDataPath + "/LatestGamesImages";
            }

        }

        static string GetImagePath(GameInfo gameInfo, int index, string secondKey)
        {
            // Example: identifier "abc", index 2 and key "k" give
            // ".../LatestGamesImages/abc-2_k.png".
            string path = string.Format(@"{0}/{1}-{2}_{3}.png", ImageDirectoryPath, gameInfo.Identifier, index.ToString(), secondKey);
            return IsInImageDirectory(path) ? path : null;
        }

        /// <summary>
        /// True only when the full path's parent folder matches the image folder exactly, after
        /// trailing separators are trimmed. Any path that fails to resolve counts as false.
        /// </summary>
        private static bool IsInImageDirectory(string path)
        {
            try
            {
                string directory = Path.GetFullPath(ImageDirectoryPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string parent = Path.GetDirectoryName(Path.GetFullPath(path));
                return parent != null && string.Equals(parent.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), directory, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }
		
		private static IEnumerator RoutineDownloadAndSaveImage(string path, string url)
		{
			WWW www = new WWW(url);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
				yield break;
			}

			// Writes the file only on success and overwrites any file already there. A failed
			// download leaves a gap, which the integrity check reports on the next start.
			File.WriteAllBytes(path, www.bytes);
		}
  
        private static Texture2D LoadImageFromFile(string path)
        {
            // The 2x2 size is only a placeholder; LoadImage resizes the texture to fit the decoded
            // file.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(path));

            return texture;
        }
    }
}
