using System;
using System.Collections.Generic;

using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using GameStateManagement;
using EasyStorage;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using evdaNor.Engine;
using System.Xml.Serialization;


namespace evdaNor
{
    class MainData
    {
        //this class is used so we can remember the level player selected level, we can be redirected from several states so we need to have remember
        //don't delete plz

        /// <summary>
        /// This attribute is important we need to save the current levelNumber, so the loading state can load the map :)
        /// </summary>
        public static int levelNumber = 0;

        public const int HUNDRED = 100;
        public const int NINETY = 90;

        //Statistics

        public static int unitsKilled = 0;

        public static bool playerWon = false;
        public static bool playerLost = false;

        #region player data
        /// <summary>
        /// Twenty entries are indexed 0 to 19; level number n is stored at index n-1, as
        /// setLevelData() shows.
        /// </summary>
        public static int[] levels = new int[20];       
        public static int[] levelStars = new int[20];
        /// <summary>
        /// This is thirty long, but DeserializeData() replaces it with whatever array the save file
        /// holds.
        /// </summary>
        private static int[] levelsTemp = new int[30];//this is used to pass a variable to a serializer

        #region STATS
        public static int STATS_kills = 0;//enemys killed
        public static long STATS_timeSpent = 0;//type long so we can spit out seconds
        public static int STATS_LevelsWon = 0;
        public static int STATS_LevelsLost = 0;
        public static int STATS_rocksBroke = 0;
        public static int STATS_turretsPlaced = 0;
        public static int STATS_turretsLost = 0;
        public static int STATS_endless1 = 0;
        public static int STATS_endless2 = 0;
        public static int STATS_endless3 = 0;
        public static int STATS_endlessAttempts = 0;
        #endregion

        #region OPTIONS
        public static int effectsLevel = 10;
        public static int musicLevel = 7;
        #endregion
        #endregion


        #region Save data
        public static bool trialModeStatus = false;
        public static bool gameInProgress = false;
        public static bool autoSaveEnabled = false;

        public static bool isPC = false;

        //the final product will only use one file, that is why there are no new names, one to save all progress, that holds all levels, score, stats, etc...

        public static string fileName = "SaveGame_";
        public static int fileNameIndex = 1;
        public static string fullFileName = "SaveGame.xml";
        private static XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

        #endregion

        /// <summary>
        /// this checks if we want to load the game when returning to the main menu
        /// </summary>
        public static bool hasGameLoaded = false;

        #region evdanor SaveDevice variables
        private const string containerName = "evdaNor";
        #endregion


        #region risky block of code
        //this is VERY important to the whole application, these 3 togther, if they linger it could clean it up us already done, or has
        //diff settings than needed.
        public static PlayerIndex controllingPlayer;
        public static AudioEngine audioEngine;
        public static WaveBank waveBank;
        public static SoundBank soundBank;
        public static AudioCategory soundEffects;
        public static AudioCategory music;
        //end risky block
        public static ScreenManager screenManager;
        public static int playerIndex;
        public static IAsyncSaveDevice saveDevice;

        #endregion

        #region new player
        /// <summary>
        /// new player game-- new player reset
        /// </summary>
        public static void newPlayer()
        {
            //statistics
            STATS_kills = 0;
            STATS_timeSpent = 0;
            STATS_LevelsWon = 0;
            STATS_LevelsLost = 0;
            STATS_rocksBroke = 0;
            STATS_turretsPlaced = 0;
            STATS_turretsLost = 0;
            STATS_endless1 = 0;
            STATS_endless2 = 0;
            STATS_endless3 = 0;
            STATS_endlessAttempts = 0;
            //levels
            levels[0]  = 0;
            levels[1]  = 0;
            levels[2]  = 0;
            levels[3]  = 0;
            levels[4]  = 0;
            levels[5]  = 0;
            levels[6]  = 0;
            levels[7]  = 0;
            levels[8]  = 0;
            levels[9]  = 0;
            levels[10] = 0;
            levels[11] = 0;
            levels[12] = 0;
            levels[13] = 0;
            levels[14] = 0;
            levels[15] = 0;
            levels[16] = 0;
            levels[17] = 0;
            levels[18] = 0;
            levels[19] = 0;
            //levels stars
            levelStars[0] = 0;
            levelStars[1] = 0;
            levelStars[2] = 0;
            levelStars[3] = 0;
            levelStars[4] = 0;
            levelStars[5] = 0;
            levelStars[6] = 0;
            levelStars[7] = 0;
            levelStars[8] = 0;
            levelStars[9] = 0;
            levelStars[10] = 0;
            levelStars[11] = 0;
            levelStars[12] = 0;
            levelStars[13] = 0;
            levelStars[14] = 0;
            levelStars[15] = 0;
            levelStars[16] = 0;
            levelStars[17] = 0;
            levelStars[18] = 0;
            levelStars[19] = 0;
            //options
            musicLevel = 7;
            effectsLevel = 10;

        }
        #endregion

        /// <summary>
        /// this sets the levels for trail, only 5 levels will be available
        /// </summary>
        public static void setLevels()
        {
            //levels
            levels[0] = 0;
            levels[1] = 0;
            levels[2] = 0;
            levels[3] = 0;
            levels[4] = 0;
            levels[5] = 0;
            levels[6] = 0;
            levels[7] = 0;
            levels[8] = 0;
            levels[9] = 0;
            levels[10] = 0;
            levels[11] = 0;
            levels[12] = 0;
            levels[13] = 0;
            levels[14] = 0;
            levels[15] = 0;
            levels[16] = 0;
            levels[17] = 0;
            levels[18] = 0;
            levels[19] = 0;
            //levels stars
            levelStars[0] = 1;
            levelStars[1] = 2;
            levelStars[2] = 3;
            levelStars[3] = 2;
            levelStars[4] = 1;
            levelStars[5] = 0;
            levelStars[6] = 1;
            levelStars[7] = 3;
            levelStars[8] = 2;
            levelStars[9] = 0;
            levelStars[10] = 0;
            levelStars[11] = 0;
            levelStars[12] = 0;
            levelStars[13] = 0;
            levelStars[14] = 0;
            levelStars[15] = 0;
            levelStars[16] = 0;
            levelStars[17] = 0;
            levelStars[18] = 0;
            levelStars[19] = 0;
        }

        #region player data

        #region Levels
        /// <summary>
        /// this function gets the levels data from the level file
        /// </summary>
        public static void setLevelData(int score, int level)
        {
            //levels
            //make sure this passes through first and sets it then the stars, so the level stars are accurate
            //with the right level score

            if (score >= levels[level])
            {
                levels[level] = score;
                //set the stars in this wonderful else if style :)
                int[] temp = getLevelScore((level + 1).ToString());
                if (score >= temp[2])
                {
                    levelStars[level] = 3;
                }
                else if (score >= temp[1])
                {
                    levelStars[level] = 2;
                }
                else
                    levelStars[level] = 1;
            }
        }


        /// <summary>
        /// this fucntion returns the score for the level
        /// </summary>
        public static int getPlayerScoreForLevel(int levelNumber)
        {
            return levels[levelNumber];
        }

        /// <summary>
        /// this function sets a score for a level
        /// </summary>
        public static void setPlayerScoreForLevel(int levelNumber, int scoreT)
        {
            levels[levelNumber] = scoreT;
        }

        /// <summary>
        /// this function returns the current level star count
        /// </summary>
        public static int getPlayerStarsForLevel(int levelNumber)
        {
            return levelStars[levelNumber];
        }

        /// <summary>
        /// this function sets a level stars count in a level
        /// </summary>
        public static void setPlayerStarsForLevel(int levelNumber, int starsT)
        {
            // This accepts only 0 to 2, so three stars can be set only by setLevelData().
            if (starsT < 3 && starsT >= 0)
                levelStars[levelNumber] = starsT;
        }

        #endregion

        #region Endless Mode

        /// <summary>
        /// this function saves the score of a the endlessGameScreen :)
        /// </summary>
        public static void survivalScoreSave(int score)
        {
            // A new score moves the lower ranks down one place; a tie with an entry does not count
            // as beating it, so it can only go lower.
            if (score > STATS_endless1)
            {
                STATS_endless3 = STATS_endless2;
                STATS_endless2 = STATS_endless1;
                STATS_endless1 = score;
            }
            else if (score > STATS_endless2)
            {
                STATS_endless3 = STATS_endless2;
                STATS_endless2 = score;
            }
            else if (score > STATS_endless3)
            {
                STATS_endless3 = score;
            }

            // Every run counts as an attempt, even when it does not place.
            STATS_endlessAttempts++;
        }
        #endregion

        #region returns

        /// <summary>
        /// this function returns the total amount of progress.
        /// </summary>
        public static int getTotalScore()
        {
            int value = 0;
            for (int i = 0; i < 20; i++)
            {
                value += levels[i];
            }

            return value;
        }

        /// <summary>
        /// this function returns the total stars the player has
        /// </summary>
        public static int getTotalStars()
        {
            int value = 0;
            for (int i = 0; i < 20; i++)
            {
                    value += levelStars[i];
            }

            return value;
        }

        #endregion
        #endregion

        #region saving

        /// <summary>
        /// this saves the game when called from the game screen
        /// </summary>
        private static void saveGame()
        {
            // This only returns early and writes nothing in either case.
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode || !autoSaveEnabled)
                return;
        }


        /// <summary>
        /// This function deletes the save file made
        /// </summary>
        public static bool deleteSave()
        {

            string fileName;

            fileName = getFileName();

            try
            {
                saveDevice.FileExists(containerName, fileName);

                saveDevice.Delete(containerName, fileName);
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// This function loads the filPath given and returns the values needed to
        /// display in the LoadMenuScreen
        /// </summary>
        public static String loadSaveData(string filePath)
        {
            string value = "ERROR";
            try
            {
                // Deserializing only fills levelsTemp and timePlayedTemp, so looking at a save
                // this way does not change the live progress.
                if (saveDevice.FileExists(containerName, filePath))
                {
                    saveDevice.Load(containerName, filePath, DeserializeData);

                    // The string uses the time read by DeserializeData(), so it has to be built
                    // after Load.
                    value = constructSaveString(filePath);
                }
            }
            catch
            {
                //do nothing it should be false
            }


            return value;
        }

        /// <summary>
        /// this is used to construct the save string to be served to the realLifePointSelectMenuScreen so it can display the complete string :)
        /// </summary>
        private static string constructSaveString(string filePath)
        {
            return filePath + " |  | " + getTimePlayed(timePlayedTemp);
        }

        /// <summary>
        /// this is used to get the string used to calulocate the time played
        /// </summary>
        public static string getTimePlayed(long seconds)
        {
            TimeSpan span = TimeSpan.FromSeconds(seconds);

            // Hours are the total hours, so whole days count: 90061 seconds shows as 25h:01m:01s.
            string value = string.Format("{0:D2}h:{1:D2}m:{2:D2}s", (int)span.TotalHours, span.Minutes, span.Seconds);

            return value;
        }


        /// <summary>
        /// this is a tempoprary serializer function to only get the level so we can determine how far the user progressed
        /// NOTE: this function remains as a static variable in this class.
        /// </summary>
        private static void DeserializeData(Stream stream)
        {
            //accept incoming attributes
            SaveData save = serializer.Deserialize(stream) as SaveData;

            levelsTemp = save.levels;
            timePlayedTemp = save.STATS_timeSpent;
        }
        private static long timePlayedTemp;
        #endregion

        #region Player Data save load
        public static bool loadPlayerData()
        {
            try
            {
                saveDevice.FileExists(containerName, getFileName());


                // If the file is missing or corrupt, Load throws and this returns false.
                saveDevice.Load(containerName, getFileName(), DeserializePlayerData);

                hasGameLoaded = true;

            }
            catch
            {
                //do nothing it should be false
                return false;
            }

            return true;
        }

        private static void DeserializePlayerData(Stream stream)
        {
            SaveData save = serializer.Deserialize(stream) as SaveData;

            //options
            effectsLevel = save.effectsLevel;
            musicLevel = save.musicLevel;

            // Volumes are set again right away so the loaded levels take effect; this needs the
            // audio categories to exist already.
            setEffectsLevel();
            setMusicLevel();
            //stars
            levels = save.levels;
            levelStars = save.levelStars;
            
            #region STATS
            STATS_kills = save.STATS_kills;
            STATS_timeSpent = save.STATS_timeSpent;
            STATS_LevelsWon = save.STATS_LevelsWon;
            STATS_LevelsLost = save.STATS_LevelsLost;
            STATS_rocksBroke = save.STATS_rocksBroke;
            STATS_turretsPlaced = save.STATS_turretsPlaced;
            STATS_turretsLost = save.STATS_turretsLost;
            STATS_endless1 = save.STATS_endless1;
            STATS_endless2 = save.STATS_endless2;
            STATS_endless3 = save.STATS_endless3;
            STATS_endlessAttempts = save.STATS_endlessAttempts;
            #endregion


        }

        /// <summary>
        /// This is used to save the current players progress/settings
        /// </summary>
        public static bool savePlayerData()
        {
            try
            {
                saveDevice.Save(containerName, getFileName(), SerializePlayerData);
                return true;
            }
            catch
            {
                return false;
            }
        }
        private static void SerializePlayerData(Stream stream)
        {
            SaveData save = new SaveData();

            serializer.Serialize(stream, save);
        }
        /// <summary>
        /// this function returns the players file name
        /// </summary>
        private static string getFileName()
        {
            return "MainSave.xml";
        }
        #endregion

        #region sound settings

        public static void setEffectsLevel()
        {
            soundEffects.SetVolume(soundLevel(effectsLevel));
        }

        public static void setMusicLevel()
        {
            music.SetVolume(soundLevel(musicLevel));   
        }
        /// <summary>
        /// this function returns the sound level for sound :)
        /// </summary>
        private static float soundLevel(int number)
        {
            // The 0 to 10 setting becomes a volume from 0 to 1; musicLevel 7 gives 0.7.
            return number / 10f;
        }


        #endregion

        #region general requests
        public static int[] getLevelScore(string levelNumber)
        {
            int[] scores = new int[3];

            // The path is Content/Levels/Level_<levelNumber>.txt.
            string path = "Levels/Level_";
            path += levelNumber;
            path = "Content/" + path;
            path += ".txt";

            using (StreamReader reader = new StreamReader(path))
            {
                // The first line is the level name, which getLevelName() reads; the next three are
                // the score thresholds, and a missing file or non-number throws.
                reader.ReadLine();
                scores[0] = Int32.Parse(reader.ReadLine());
                scores[1] = Int32.Parse(reader.ReadLine());
                scores[2] = Int32.Parse(reader.ReadLine());

            }
            return scores;
        }

        public static String getLevelName(string levelNumber)
        {
            string value = "ERROR";
            string path = "Levels/Level_";
            path += levelNumber;
            path = "Content/"+path;
            path += ".txt";

            using (StreamReader reader = new StreamReader(path))
            {
                value = reader.ReadLine();

            }
            return value;
        }



        /// <summary>
        /// this formats numbers to be how we like to see so taht way if we have a score of 12313, it looks like 12,313
        /// </summary>
        public static string formatNumber(int number)
        {
            string value = string.Format("{0:###,###,###,###}", number);
            #region Error
            // The custom pattern shows nothing for zero, so zero is returned as "0" directly.
            if (number == 0)
                return "0";
            #endregion
            return value;
        }
        #endregion
    }
}
