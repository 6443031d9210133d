/*
 * Fills the director's tile grid with turrets and mobs for a level. setTiles reads a level file
 * for any number other than 0 and maps each cell's code to an object. Level 0 instead generates an
 * endless-mode wave, and each such call raises the internal level, which shrinks the turret share
 * and unlocks more mob types. The per-type counts set by setCounts cap how many rare objects
 * getEnemy and getTurret hand out. Those methods return null for a capped pick, so the placement
 * loop retries.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;

namespace evdaNor.Engine
{
    class Spawner
    {
        #region data
        /// <summary>
        /// Tile count the endless budgets are split from; at the start of each wave the enemy and
        /// turret budgets sum to it.
        /// </summary>
        const int totalTiles = 48;
        int level;

        int turretCount;
        /// <summary>
        /// Turret budget for the next endless wave; it drops by one per wave before use, so the
        /// first wave gets 12.
        /// </summary>
        int turretMax = 13;

        int enemys;
        int turrets;
        
        Random random = new Random();
        Director director;

        //spawn variables
        int rocketCount = 1;
        int scannerCount = 3;
        int carrierCount;
        int laserCount = 2;
        int bShipCount;
        int portalCount;
        int pulsorCount;
        int exploderCount;

        #endregion

        #region methods

        public Spawner(Director d)
        {
            director = d;

        }

        public void setTiles(int levelNumber)
        {

            //endless mode
            if (levelNumber == 0)
            {
                setTilesEndless();
            }
            //load levels
            else
            {
                loadTileObjects(levelNumber);
            }

            

                
           
        }

        private void loadTileObjects(int levelNumber)
        {
           string[,] mapTile = loadMap(levelNumber.ToString());
           

           // Rows are the outer loop; the map array is indexed [column, row] to match the tiles
           // grid.
           for (int i = 0; i < director.getHeight(); i++)
           {
               for (int j = 0; j < director.getWidth(); j++)
               {
                   placeObject(j, i, mapTile[j, i]);
               }
           }
        }
        private void placeObject(int x, int y, string code)
        {
            // Codes not listed here fall through without touching the tile, so it keeps whatever
            // it held.
            switch (code)
            {
                    //empty tile
                case ".":
                    director.tiles[x, y].clear();
                    break;
                    
                //towers
                    case "b":
                    director.tiles[x, y].giveTurret(new BasicTurret(director));
                    break;

                case "l":
                    director.tiles[x, y].giveTurret(new BackLaser(director));
                    break;

                case "s":
                    director.tiles[x, y].giveTurret(new SpinGun(director));
                    break;

                case "z":
                    director.tiles[x, y].giveTurret(new Scanner(director));
                    break;
                    
                case "t":
                    director.tiles[x, y].giveTurret(new SlowTurret(director));
                    break;

                case "m":
                    director.tiles[x, y].giveTurret(new Mirror(director));
                    break;

                case "r":
                    director.tiles[x, y].giveTurret(new RocketTurret(director));
                    break;

                //mobs
                case "*":
                    director.tiles[x, y].giveMob(new BasicMob(director));
                    break;

                case "<":
                    director.tiles[x, y].giveMob(new FastMob(director));
                    break;

                case "#":
                    director.tiles[x, y].giveMob(new HeavyMob(director));
                    break;

                case "0":
                    director.tiles[x, y].giveMob(new Exploder(director));
                    break;

                case "^":
                    director.tiles[x, y].giveMob(new Changer(director));
                    break;

                case "O":
                    director.tiles[x, y].giveMob(new Portal(director));
                    break;

                case "!":
                    director.tiles[x, y].giveMob(new BattleShip(director));
                    break;

                case "+":
                    director.tiles[x, y].giveMob(new Pulsor(director));
                    break;

                case "}":
                    director.tiles[x, y].giveMob(new Carrier(director));
                    break;
                    
               

            }
        }
        //load map in from file
        public string[,] loadMap(string levelNumber)
        {
            string path;
            string[,] tileMap = new string[director.getWidth(), director.getHeight()];

            // Builds "Content/Levels/Level_<levelNumber>.txt". For example, levelNumber = "3"
            // gives Content/Levels/Level_3.txt.
            path = "Levels/Level_";
            path += levelNumber;
            path = "Content/" + path;
            path += ".txt";


            // The file must hold four header lines followed by one line per row, each with at
            // least width fields separated by '|'. A short file makes ReadLine return null and
            // Split throw, and a short row throws on the index.
            using (StreamReader sr = new StreamReader(path))
            {
                //ignore the level header
                sr.ReadLine();
                sr.ReadLine();
                sr.ReadLine();
                sr.ReadLine();

                string lineRead;
                //read all objects for each tile 
                for (int i = 0; i < director.getHeight(); i++)
                {
                    lineRead = sr.ReadLine();
                    string[] row = lineRead.Split('|');
                    for (int j = 0; j < director.getWidth(); j++)
                    {
                        // Fields are kept exactly as read, whitespace included, so placeObject
                        // only matches a cell whose field is exactly its code.
                        tileMap[j, i] = row[j];
                    }
                }
                
            }

            return tileMap;
        }
        #endregion

        #region endless-mode
        //initialise values for progressive enemy count

        private void setTurretCount()
        {
            //increase difficulty

            turretMax--;
            //cap max
            if (turretMax < 7)
            {
                // Trace: 12 turrets in wave 1, 11 in wave 2, and so on down to 7 in wave 6 and
                // every wave after.
                turretMax = 7;
            }
            turretCount = turretMax;
            
        }

        private void setEnemyCount()
        {
            // Wave 1 gives 48 - 12 = 36 enemies; from wave 6 on, the count is 41.
            enemys = totalTiles - turretCount;

        }

        /// <summary>
        /// Resets the rare-turret caps and the pulsor every wave, while the mob caps switch on by
        /// wave: portals from wave 2, an exploder from 3, battleships from 4 and a carrier from 5.
        /// Each count is overwritten rather than added to, so unused picks from the last wave do
        /// not carry over.
        /// </summary>
        private void setCounts()
        {
            //default counts
            rocketCount = 1;
            scannerCount = 3;
            laserCount = 2;
            //unlock new enemys
            if (level >= 5)
            {
                carrierCount = 1;
            }
            if (level >= 4)
            {
                bShipCount = 3;
            }
            //always have 1 pulsor
            pulsorCount = 1;
             
            if (level >= 2)
            {
                portalCount = 3;
            }
            
            if (level >= 3)
            {
                exploderCount = 1;
            }

        }

        /// <summary>
        /// proceduraly generate a level in endless mode
        /// </summary>
        private void setTilesEndless()
        {
            level++;
            //reduce number of turrets and give to enemy
            setTurretCount();
            setEnemyCount();
            setCounts();
            
            // For wave 1 this is 48 - 36 = 12, the same as the turret budget.
            turrets = totalTiles - enemys;
            //give enemys to each tile
            //unleash the hounds!
            //offset to create spawn room
            for (int x = 2; x < director.getWidth(); x ++)
            {
                
                //for each (y - height)
                for (int y = 0; y < director.getHeight(); y++)
                {
                    //select a random tile
                    bool gaveEnemy = false;
                    //give enemy
                    if (random.Next(100) > 50 && enemys > 0)
                    {
                        // Next(100) > 50 holds for 51 to 99, a 49% chance per tile, and only while
                        // the enemy budget lasts; once it is spent, every remaining tile gets a
                        // turret.
                        gaveEnemy = true;
                        Enemy e;
                        //select a random enemy
                        do
                        {
                            // Basic, fast, heavy and changer picks have no cap, so the retry
                            // eventually returns a mob.
                            e = getEnemy();

                        } while (e == null);

                        director.tiles[x, y].giveMob(e);
                        //give tile an enemy
                    }

                    //give tile a turret
                    if (!gaveEnemy)
                    {
                        Turret t;
                        do
                        {
                            t = getTurret();
                        } while (t == null);
                        director.tiles[x, y].giveTurret(t);
                        //else give tile a turret
                    }

                }
            }
        }

        private Enemy getEnemy()
        {
            Enemy e = null;

            // A pending carrier is always taken first, so in wave 5 and later the first mob placed
            // is a carrier.
            if (carrierCount > 0)
            {
                e = new Carrier(director);
                carrierCount--;
            }
            else
            {
                // Uses the director's random rather than the spawner's. The split is 0-20 basic
                // (21%), 21-34 fast, 35-49 heavy, 50-64 changer and 65-79 battleship, while 80-99
                // goes to a second roll.
                int r = director.getRandom().Next(100);

                if (r < 21)
                {
                    e = new BasicMob(director);
                }
                else if (r < 35)
                {
                    e = new FastMob(director);
                }
                else if (r < 50)
                {
                    e = new HeavyMob(director);
                }
                else if (r < 65)
                {
                    e = new Changer(director);
                }
                else if (r < 80)
                {
                    if (bShipCount > 0)
                    {
                        bShipCount--;
                        e = new BattleShip(director);
                    }
                }
                else
                {
                    // Second roll: 0-29 pulsor, 30-80 portal and 81-99 exploder, each only while
                    // its count remains.
                    r = director.getRandom().Next(100);
                    if (r < 30)
                    {
                        if (pulsorCount > 0)
                        {
                            pulsorCount--;
                            e = new Pulsor(director);
                        }
                    }
                    else if (r < 81)
                    {
                        if (portalCount > 0)
                        {
                            portalCount--;
                            e = new Portal(director);
                        }
                    }
                    else
                    {
                        if (exploderCount > 0)
                        {
                            exploderCount--;
                            e = new Exploder(director);
                        }
                    }
                   
                }
            }

            // Only a placed mob is taken from the budget; a capped type that came back null is
            // rolled again by the caller.
            if (e != null)
                enemys--;
            return e;
        }


        private Turret getTurret()
        {
            // Roll split: 0-39 basic, 40-59 spin gun, 60-69 scanner, 70-79 slow, 80-94 a
            // laser-or-mirror roll and 95-99 rocket; the scanner, back laser and rocket are capped
            // by their counts.
            int r = random.Next(100);
            Turret t = null;
            if (r < 40)
            {
                t = new BasicTurret(director);
            }
            else if (r < 60)
            {
                t = new SpinGun(director);
            }
            else if (r < 70)
            {
                if (scannerCount > 0)
                {
                    scannerCount--;
                    t = new Scanner(director);
                }
            }
            else if (r < 80)
            {
                t = new SlowTurret(director);
            }
            else if (r < 95)
            {
                r = random.Next(100);
                // A roll of 51-99 picks the capped back laser, and 0-50 picks the uncapped mirror.
                if (r > 50)
                {
                    if (laserCount > 0)
                    {
                        laserCount--;
                        t = new BackLaser(director);
                    }
                }
                else
                {
                    t = new Mirror(director);
                }
            }
            else
            {
                if (rocketCount > 0)
                {
                    rocketCount--;
                    t = new RocketTurret(director);
                }

            }
            // Unlike the enemy budget, this count drops on every call, including one that returns
            // null.
            turrets--;
            return t;
        }
        #endregion
    }
}
