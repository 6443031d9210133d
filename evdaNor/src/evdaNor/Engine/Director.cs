/*
 * Runs one level, or an endless survival session, on a 10 by 6 tile grid. It owns the tiles,
 * enemies, turrets, projectiles, lasers and a field of drifting background rocks, and it updates
 * and draws all of them each frame. The constructor builds the helper managers and the grid and
 * seeds the rocks, but no textures exist until load receives a ContentManager, so load must run
 * before draw or any spawn. Each update advances a seconds counter and checks whether the round is
 * over, then either runs the simulation or takes the end-of-round path: saving results once into
 * MainData and showing a review panel, or starting another endless round. Dead objects are
 * gathered into buffer lists during iteration and removed afterwards, and reviewContinue and
 * reviewMenu hand control to the next screen through LoadingScreen.
 */
using System;
using System.Collections.Generic;
using GameStateManagement;
using Fort;
using evdaNor.Menu.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using evdaNor.Engine;

namespace evdaNor.Engine
{
    /// <summary>
    /// Central game object that is passed as this to Tutorial, EffectManager, Spawner,
    /// ScoreManager, TextManager, Tile and Player, which reach back into it through the public
    /// getters below.
    /// </summary>
    class Director
    {

        /// <summary>
        /// Grid size in tiles; tiles is indexed [x, y], so valid x is 0 to 9 and valid y is 0 to 5.
        /// </summary>
        const int tileWidth = 10;
        const int tileHeight = 6;

        /// <summary>
        /// One shared generator for rocks and for any helper that calls getRandom.
        /// </summary>
        Random random = new Random();

        ContentManager content;
        SpriteFont spriteFont;

        Tutorial tut;
        

        Texture2D background,
            foreground,
            scoreInterface,
            sideWarning,
            dangerWarning;

        TextManager textManager;
        EffectManager effectManager;
        /// <summary>
        /// Last frame's time, stored at the top of update; getGameTime returns null before the
        /// first update.
        /// </summary>
        GameTime gameTime;

        Player player;
        /// <summary>
        /// Set in saveLevelData when an endless score beats MainData.STATS_endless3;
        /// drawScoreEndless shows a banner when it is true.
        /// </summary>
        bool newHighScore = false;

        int warningTimer = 0,
            warningLimit;

        /// <summary>
        /// While a side warning is active its alpha climbs by 1 per frame and snaps back to 100
        /// once above 250, so starting from White (255) it runs 101, 102 … 251 and then repeats,
        /// giving a pulsing glow.
        /// </summary>
        Color warningColor = Color.White;
        bool warningLeft = true;
        bool warningRight = false;

        /// <summary>
        /// Alpha of the full-screen danger overlay; it drops by 2 per warning frame (255, 253 … 5,
        /// 3) and stops at 3, then resets to White once no enemy is near either edge.
        /// </summary>
        Color dangerColor = Color.White;

        ScoreManager scoreManager;

   
        /// <summary>
        /// 0 means endless mode and 1 adds the tutorial; saved level data is indexed by levelNumber
        /// - 1.
        /// </summary>
        int levelNumber;
        /// <summary>
        /// Only newRound increments this, which happens only in endless mode, where the HUD shows
        /// it in place of the level number.
        /// </summary>
        int round = 1;
        bool endlessMode = false;

        //Score Variables
        int kills = 0;
        public int rocksBroke = 0;
        int turretsLost = 0;
        int turretsPlaced = 0;
        /// <summary>
        /// Seconds of play added to MainData.STATS_timeSpent on save; updateTimer drops the
        /// overshoot instead of carrying it, so with 16 ms frames each counted second spans 63
        /// frames (1008 ms).
        /// </summary>
        long seconds = 0;
        long milliseconds = 0;
        float interval = 1000;

        /// <summary>
        /// Gates drawScoreScreen; set by showScoreScreen after the fade delay, or at once on an
        /// endless game over.
        /// </summary>
        bool ScoreScreenVisible = false;

        Texture2D scoreReviewBackgroundLose,
            scoreReviewBackgroundWin,
            star,
            emptyStar;

        /// <summary>
        /// Top-left corner of the review panel; stars and score text are placed as offsets from it.
        /// </summary>
        Vector2 reviewPosition = new Vector2(370, 220);

        Texture2D fadeTexture;

        /// <summary>
        /// fadeTimer counts showScoreScreen calls after a level ends; the panel appears once it
        /// passes 100 and the fade reaches full opacity at fadeLimit.
        /// </summary>
        int fadeTimer = 0,
            fadeLimit = 500;


        /// <summary>
        /// Starts fully transparent; showScoreScreen raises only the alpha.
        /// </summary>
        Color fadeColor = new Color(255, 255, 255, 0);

        /// <summary>
        /// roundOver switches update from the simulation to the end-of-round path; gameLost decides
        /// win or loss handling; scoresSaved makes saveScores write only once per Director.
        /// </summary>
        bool roundOver = false;
        bool gameLost = false;
        bool scoresSaved = false;

        /// <summary>
        /// Public so helpers can read and change tiles directly; setUpTiles replaces every element
        /// each round.
        /// </summary>
        public Tile[,] tiles = new Tile[tileWidth, tileHeight];

        //The lists that store the objects in the game.
        List<Enemy> enemys = new List<Enemy>();
        /// <summary>
        /// Removal is deferred to these buffers because removing from a List inside a foreach over
        /// it throws InvalidOperationException.
        /// </summary>
        List<Enemy> deadEnemys = new List<Enemy>();

        List<Turret> turrets = new List<Turret>();

        List<Projectile> projectiles = new List<Projectile>();
        List<Projectile> deadProjectiles = new List<Projectile>();

        List<Turret> deadTurrets = new List<Turret>();

        List<Laser> lasers = new List<Laser>();

        Spawner spawner;

        Texture2D rockTexture;

        //Rocks
        public struct Rock
        {
            /// <summary>
            /// Rocks are background decoration only and take no part in the hasRock check on tiles.
            /// </summary>
            public Vector2 position;
            public float scale, speed, rotation;
           
            /// <summary>
            /// Moves the rock left by speed pixels and spins it by speed / 100 radians per frame,
            /// wrapping rotation to 0 at 2π; a speed of 0.3 gives 0.3 px and 0.003 rad per frame.
            /// </summary>
            public void move()
            {
                position.X -= speed;
                rotation += speed / 100;
                if (rotation >= MathHelper.ToRadians(360))
                {
                    rotation = 0;
                }
            }
        }

        List<Rock> rocks = new List<Rock>();

        /// <summary>
        /// Takes the rock by ref because Rock is a struct; once it has drifted to x -50 or less it
        /// reappears at x 1300 with freshly rolled speed, height, scale and rotation.
        /// </summary>
        void updateRock(ref Rock r)
        {

            if (r.position.X > -50)
            {
                r.move();
            }
            else
            {
                r.position.X = 1300;
                setRock(ref r);
            }
        }


        /// <summary>
        /// Managers are created before setUpTiles because it calls spawner.setTiles; content is
        /// still null here, so tiles are built without textures and get them in load, and Player is
        /// created after the grid it stands on.
        /// </summary>
        public Director(int lNumber)
        {
            // Global flag that reviewContinue and reviewMenu clear when leaving the level.
            MainData.gameInProgress = true;

            levelNumber = lNumber;

            if (levelNumber == 0)
            {
                endlessMode = true;
            }
            else
            {
                if (levelNumber == 1)
                {
                    tut = new Tutorial(this);
                }
            }
            
            effectManager = new EffectManager(this);
            spawner = new Spawner(this);
            scoreManager = new ScoreManager(this);
            textManager = new TextManager(this);

            MainData.levelNumber = levelNumber;

          setUpTiles();

            player = new Player(this);

            // Seeds 500 rocks spread across x 10 to 1399 so the screen starts full; later respawns
            // all enter from the right at 1300.
            for (int i = 0; i < 500; i++)
			{
                Rock r = new Rock();
                setRock(ref r);
                r.position.X = random.Next(10, 1400);
                rocks.Add(r);
			}


        }

        /// <summary>
        /// Speed is Next(1, 5) / 10, giving 0.1, 0.2, 0.3 or 0.4; y is 10 to 719; scale is
        /// NextDouble minus 0.3, so it lies in [-0.3, 0.7); rotation starts in [0, 1) radians.
        /// </summary>
        void setRock(ref Rock r)
        {
            r.speed = (float)random.Next(1, 5) / 10;
            r.position.Y = random.Next(10, 720);
            r.scale = (float)random.NextDouble() - .3f;
            r.rotation = (float)random.NextDouble();
        }

        public Random getRandom()
        {
            return random;
        }

        public GameTime getGameTime()
        {
            return gameTime;
        }

        public int getRound()
        {
            return round;
        }

        public int getScore()
        {
            return scoreManager.getScore();
        }


        public int getWidth()
        {
            return tileWidth;
        }

        public int getHeight()
        {
            return tileHeight;
        }

        public Player getPlayer()
        {
            return player;
        }

        public ContentManager getContent()
        {
            return content;
        }

        public List<Enemy> getEnemys()
        {
            return enemys;
        }

        public List<Turret> getTurrets()
        {
            return turrets;
        }

        public SpriteFont getFont()
        {
            return spriteFont;
        }

        public EffectManager getEffects()
        {
            return effectManager;
        }

        public ScoreManager getScoreManager()
        {
            return scoreManager;
        }

        public TextManager getTextManager()
        {
            return textManager;
        }

        /// <summary>
        /// Called from outside to end the round as a loss; in level mode, if the board is also
        /// clear on the next update, hasRoundFinished sets gameLost back to false.
        /// </summary>
        public void lostGame()
        {
            gameLost = true;
            roundOver = true;
        }

        public void addLaser(Laser l)
        {
            lasers.Add(l);
        }

        public void addProjectile(Projectile p)
        {
            projectiles.Add(p);
        }

        public void addToScore(int amount)
        {
         
        }
       
        /// <summary>
        /// Recreates and clears every tile, then lets the spawner lay out the level; textures are
        /// loaded here only when content is already set, which is the case for rounds started by
        /// newRound but not at construction.
        /// </summary>
        void setUpTiles()
        {
            //set up an empty grid
            for (int i = 0; i < tileWidth; i++)
            {
                for (int k = 0; k < tileHeight; k++)
                {
                    tiles[i, k] = new Tile(i, k, this);
                    tiles[i, k].clear();
                }
            }

            //fill the grid with the level setup
            spawner.setTiles(levelNumber);

            if (content != null)
            {
                loadTiles();
            }
            
        }
         
        /// <summary>
        /// Keeps the ContentManager for later spawns and tower placement, so spawnEnemey and
        /// placeTower must not run before this.
        /// </summary>
        public void load(ContentManager c)
        {
            content = c;

            //load all the graphics.
            background = content.Load<Texture2D>("Sprites//Background");
            foreground = content.Load<Texture2D>("Sprites//beltOverlay");
            fadeTexture = content.Load<Texture2D>("Sprites//LevelFade");
            scoreInterface = content.Load<Texture2D>("Sprites//ScoreInterface");
            spriteFont = content.Load<SpriteFont>("Fonts//LargeFont");

            scoreReviewBackgroundWin = content.Load<Texture2D>("Sprites//Interface//ScoreReviewBackgroundWin");
            scoreReviewBackgroundLose = content.Load<Texture2D>("Sprites//Interface//ScoreReviewBackgroundLose");

            star = content.Load<Texture2D>("Menu//LevelSelect//Star");
            emptyStar = content.Load<Texture2D>("Menu//LevelSelect//EmptyStar");

            sideWarning = content.Load<Texture2D>("Sprites//DangerSide");
            dangerWarning = content.Load<Texture2D>("Sprites//DangerWarning");

            rockTexture = content.Load<Texture2D>("Sprites//Rock");

            // In endless mode the lose panel is replaced by the survival panel, which
            // drawScoreEndless draws.
            if (endlessMode)
            {
                scoreReviewBackgroundLose = content.Load<Texture2D>("Sprites//Interface//ScoreReviewSurvival");
            }

            // Tiles get their textures here because setUpTiles skipped loading while content was
            // null.
            foreach (Tile t in tiles)
            {
                t.load(content);
            }

            effectManager.load(content);

            scoreManager.load(content);

            player.load(content);

            textManager.load(content);

            if (tut != null)
            {
                tut.load(content);
            }
        }

        void loadTiles()
        {
            //load all the tiles
            foreach (Tile t in tiles)
            {
                t.load(content);
            }
        }

        /// <summary>
        /// Starts the next endless round: turrets are cleared from both this list and the player's,
        /// enemies and lasers are dropped and the grid is rebuilt, while projectiles, rocks, score,
        /// stats and scoresSaved carry over.
        /// </summary>
        public void newRound()
        {
            round++;
            turrets.Clear();
            player.getTurrets().Clear();
            enemys.Clear();
            lasers.Clear();
            setUpTiles();
            gameLost = false;
            roundOver = false;
        }

        /// <summary>
        /// adds this enemy to the list of enemys to use
        /// </summary>
        /// <param name="e"></param>
        public void spawnEnemey(Enemy e, int x, int y)
        {
            e.load(content);
            e.setUp(x, y);
            enemys.Add(e);
        }

        /// <summary>
        /// adds this enemy to the list of enemys to use
        /// </summary>
        /// <param name="e"></param>
        public void spawnEnemey(Enemy e, float x, int y)
        {
            e.load(content);
            e.setUp(x, y);
            enemys.Add(e);
        }

        /// <summary>
        /// place a tower at this location
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void placeTower(int x, int y)
        {
            if (tiles[x, y].isClear() == true)
            {
                MainData.soundBank.PlayCue("turretPlaced");
                // The turret added is the object Player reports as selected, set up at this tile
                // and loaded before it joins the list.
                Turret t = player.getSelectedTurret();

                t.setUp(x, y);
                t.load(content);
                turrets.Add(t);

                turretsPlaced++;

                // Marks the tile so isClear rejects another placement on it.
                tiles[x, y].turretPlaced();
            }
            else
            {
                MainData.soundBank.PlayCue("Error");
            }
        }

        //update
        public void update(GameTime gT)
        {
            gameTime = gT;

            updateTimer(gT);

            hasRoundFinished();

            if (roundOver == false)
            {
                gameUpdate();
            }
            else
            {
                if (endlessMode == false)
                {
                    saveScores();
                    showScoreScreen();
                    reviewScreenUpdate();
                }
                else 
                {
                    if (gameLost == false)
                    {
                        newRound();
                    }
                    else
                    {
                        saveScores();
                        reviewScreenUpdate();
                        ScoreScreenVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Adds elapsed milliseconds and counts a second once 1000 or more have built up, then
        /// resets to zero.
        /// </summary>
        void updateTimer(GameTime gametime)
        {
            milliseconds += (long)gametime.ElapsedGameTime.TotalMilliseconds;

            if (milliseconds >= interval)
            {
                seconds++;
                milliseconds = 0;
            }
        }

        /// <summary>
        /// Writes results only on the first call. A level win runs saveLevelData and then stores
        /// the score with setLevelData again; a level loss runs saveLevelData and then
        /// setLevelData; an endless loss runs saveLevelData. savePlayerData is called after each of
        /// these.
        /// </summary>
        void saveScores()
        {
            if (scoresSaved == false)
            {
                //if we won this round
                if (gameLost == false)
                {
                    saveLevelData();
                }

                //save player scores, and gamestats.

                //if this is a real level.
                if (endlessMode == false)
                {
                    //we lost the game.                    
                    if (gameLost == true)
                        saveLevelData();
                    //record this round to the levels.
                    MainData.setLevelData(scoreManager.getScore(), levelNumber - 1);
               
                }
                else//if we are in endless mode we need to be saving everytime its a game over.
                {
                    saveLevelData();
                }

                MainData.savePlayerData();
            }

            scoresSaved = true;
        }

        /// <summary>
        /// Dropping the tutorial makes gameUpdate pass control to player.update and stops draw from
        /// drawing it.
        /// </summary>
        public void endTutorial()
        {
            if (tut != null)
            {
                tut = null;
            }
        }


        /// <summary>
        /// A win records the score for this level and counts a level won. A loss counts a level
        /// lost, or in endless mode compares the score with STATS_endless3 before survivalScoreSave
        /// runs and then hands the score to it. Every path then adds this session's counters to the
        /// MainData totals.
        /// </summary>
        void saveLevelData()
        {
            if (gameLost == false)
            {
                MainData.setLevelData(scoreManager.getScore(), levelNumber - 1);
                MainData.STATS_LevelsWon++;
            }
            else
            {
                if (endlessMode == false)
                {
                    MainData.STATS_LevelsLost++;
                }
                else //Endless
                {
                    if (scoreManager.getScore() > MainData.STATS_endless3)
                    {
                        newHighScore = true;
                    }

                    MainData.survivalScoreSave(scoreManager.getScore());
                }


            }

            MainData.STATS_timeSpent += seconds;
            MainData.STATS_kills += kills;
            MainData.STATS_rocksBroke += rocksBroke;
            MainData.STATS_turretsPlaced += turretsPlaced;
            MainData.STATS_turretsLost += turretsLost;
        }

        
        /// <summary>
        /// One simulation step in a fixed order: text, score, player input or tutorial, warnings,
        /// player placement, effects, enemies, tiles, turrets, projectiles, rocks.
        /// </summary>
        void gameUpdate()
        {
            textManager.update();

            scoreManager.update();
            // While a tutorial is active it updates in place of the player.
            if (tut == null)
            {
                player.update();
            }
            else
            {
                tut.update();
            }

            warnings();

            // Keeps the player's drawn position locked to the pixel position of the tile at its
            // grid coordinates.
            player.setPosition(tiles[player.getX(), player.getY()].getPosition());

            effectManager.update(gameTime);

            for (int i = 0; i < enemys.Count; i++)
            {
                Enemy e = enemys[i];

                if (e.getIsDead() == false)
                {
                    e.update();
                }
                else
                {
                    deadEnemys.Add(e);
                }
            }

            // Each dead enemy is counted as a kill and removed in the same frame, so it is counted
            // once.
            foreach (Enemy e in deadEnemys)
            {
                kills++;

                MainData.soundBank.PlayCue("Explosion");
                enemys.Remove(e);
            }
            deadEnemys.Clear();
          
            //tiles
            foreach (Tile t in tiles)
            {
                t.update();
            }

            //turrets
            foreach (Turret t in turrets)
            {
                if (t.isTurretDead() == false)
                {
                    t.update();
                }
                else
                {
                    deadTurrets.Add(t);
                }
            }

            // Each dead turret adds to turretsLost, which is added to the MainData totals on save.
            foreach (Turret t in deadTurrets)
            {
                MainData.soundBank.PlayCue("turretLost");
                turretsLost++;
                turrets.Remove(t);
            }
            deadTurrets.Clear();

            //projectiles
            foreach (Projectile p in projectiles)
            {
                if (p.isProjectileDead() == false)
                {
                    p.update();
                }
                else//dead projectiles 
                {
                    deadProjectiles.Add(p);
                }
            }

            foreach (Projectile p in deadProjectiles)
            {
                projectiles.Remove(p);
            }
            //clear the buffer.
            deadProjectiles.Clear();

            //rocks
            for (int i = 0; i < rocks.Count; i++)
            {
                // The List indexer returns a copy of the struct, so the rock is copied out,
                // updated through ref and written back.
                Rock r = rocks[i];
                updateRock(ref r);
                rocks[i] = r;
            }
            

        }

        /// <summary>
        /// Update the warning animations.
        /// </summary>
        void warnings()
        {
            // Both flags are recomputed from scratch each frame: right when any enemy has x of
            // 1100 or more, left when any has x of 70 or less.
            warningRight = false;
            warningLeft = false;

            foreach (Enemy e in enemys)
            {
                if (e.getPosition().X >= 1100)
                {
                    warningRight = true;
                    break;
                }
            }

            foreach (Enemy e in enemys)
            {
                if (e.getPosition().X <= 70)
                {
                    warningLeft = true;
                    break;
                }
            }

            if (warningLeft == true || warningRight == true)
            {
                // The danger cue is requested on every frame that either warning is active.
                MainData.soundBank.PlayCue("dangerSound");
                if (warningColor.A > 250)
                {
                    warningColor.A = 100;
                }
                warningColor.A += 1;


                if (dangerColor.A > 3)
                {
                    dangerColor.A -= 2;
                }
            }
            else
            {
                dangerColor = Color.White;
            }
        }

        /// <summary>
        /// While the review panel is up, input is handled by Player.
        /// </summary>
        void reviewScreenUpdate()
        {
            player.playerReviewScreenUpdate();
        }

        /// <summary>
        /// Endless returns to the main and survival menus. A level win goes to the buy screen when
        /// in trial mode on level 5, otherwise to the next level; winning level 20 gives 21 &gt; 20
        /// and opens the completed screen. A loss reloads the same level.
        /// </summary>
        public void reviewContinue()
        {
            MainData.gameInProgress = false;
            MainData.soundBank.PlayCue("Accept");

            if (endlessMode == true)
            {
                LoadingScreen.Load(MainData.screenManager, false, null, new BackgroundScreen(), new MainMenuScreen(), new SurvivalScreen());
            }
            else
            {
                if (gameLost == false)
                {
                    if (MainData.trialModeStatus == true && levelNumber == 5)
                    {
                        LoadingScreen.Load(MainData.screenManager, false, null, new BackgroundScreen(), new BuyScreen(false));
                    }
                    else
                    {
                        if (levelNumber + 1 <= 20)
                        {
                            LoadingScreen.Load(MainData.screenManager, false, null, new BackgroundScreen(), new GameplayScreen(levelNumber + 1));
                        }
                        else
                        {
                            LoadingScreen.Load(MainData.screenManager, false, null, new evdaNor.Menu.Screens.GameCompletedScreen());
                        }
                        
                    }
                    
                }
                else
                {
                    LoadingScreen.Load(MainData.screenManager, false, null, new BackgroundScreen(), new GameplayScreen(levelNumber));
                }
            }
        }

        /// <summary>
        /// Returns to level select; does nothing in endless mode.
        /// </summary>
        public void reviewMenu()
        {
            if (endlessMode == false)
            {
                MainData.gameInProgress = false;
                MainData.soundBank.PlayCue("Back");
                LoadingScreen.Load(MainData.screenManager, false, null, new BackgroundScreen(), new MainMenuScreen(), new LevelSelectScreen());
            }
        }

        /// <summary>
        /// The round counts as finished only when no enemies remain and no tile holds a rock. The
        /// roundOver == false guard makes awardScore run once per level; in endless mode a finished
        /// round leaves gameLost as it is, and update then starts a new round.
        /// </summary>
        void hasRoundFinished()
        {         
            if (enemys.Count == 0)
            {
                bool finished = true;
                foreach (Tile t in tiles)
                {
                    if (t.hasRock() == true)
                    {
                        finished = false;
                        break;
                    }
                }

                if (finished == true)
                {
                    if (roundOver == false && endlessMode == false)
                    {
                        scoreManager.awardScore(levelNumber);
                    }

                    if (endlessMode == false)
                    {
                        gameLost = false;
                    }

                    roundOver = true;
                }
            }
        }

        /// <summary>
        /// For fadeTimer 0 to 100 the game keeps simulating behind the fade, and from 101 on the
        /// panel shows. Alpha is 255 × fadeTimer / 500, so at 250 it is 127.5, stored as 127, and
        /// it reaches 255 at 500.
        /// </summary>
        void showScoreScreen()
        {
            if (fadeTimer > 100)
            {
                ScoreScreenVisible = true;
            }
            else
            {
                gameUpdate();
            }

            if (fadeTimer < fadeLimit)
            {
                fadeTimer++;
                float percentage = ((float)fadeTimer / fadeLimit);

                fadeColor.A = (byte)(255 * percentage);
            }


        }


        //draw
        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(background, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            drawRocks(spriteBatch);

            spriteBatch.Draw(foreground, new Vector2(0, 0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            //draw tiles
            foreach (Tile t in tiles)
            {
                t.draw(spriteBatch);
            }

            //draw turrets
            foreach (Turret t in turrets)
            {
                t.draw(spriteBatch);
            }

            //draw enemies
            foreach (Enemy e in enemys)
            {
                e.draw(spriteBatch);
            }

            //draw projectiles
            foreach (Projectile p in projectiles)
            {
                p.draw(spriteBatch);
            }

            //draw lasers
            foreach (Laser l in lasers)
            {
                l.draw(spriteBatch);
            }

            effectManager.draw(spriteBatch);

            //draw the player
            player.draw(spriteBatch);

            drawWarning(spriteBatch);

            //draw score
            scoreManager.draw(spriteBatch);
            
            drawScore(spriteBatch);
            textManager.draw(spriteBatch);

            if (ScoreScreenVisible == true)
            {
                drawScoreScreen(spriteBatch);
            }

            if (tut != null)
            {
                tut.draw(spriteBatch);
            }

            drawHint(spriteBatch);

        }

        /// <summary>
        /// The top HUD shows the score on the left and, on the right, the level number or, in
        /// endless mode, the round.
        /// </summary>
        void drawScore(SpriteBatch sb)
        {
            sb.Draw(scoreInterface, new Vector2(380, 0), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            drawTextBorder(spriteFont, sb, MainData.formatNumber(scoreManager.getScore()), Color.Black, Color.White, .6f, 0, new Vector2(800, 42));

            if (endlessMode == false)
            {
                drawTextBorder(spriteFont, sb, levelNumber.ToString(), Color.Black, Color.White, 0.7f, 0, new Vector2(1140, 42));
            }
            else
            {
                drawTextBorder(spriteFont, sb, round.ToString(), Color.Black, Color.White, 0.7f, 0, new Vector2(1140, 42));
            }
        }

        /// <summary>
        /// Draws list sizes as plain text near the left edge.
        /// </summary>
        void debugInfo(SpriteBatch sb)
        {
            sb.DrawString(spriteFont, "Projectiles " + projectiles.Count.ToString(), new Vector2(20, 120), Color.White);
            sb.DrawString(spriteFont, "Turrets " + turrets.Count.ToString(), new Vector2(20, 140), Color.White);
            sb.DrawString(spriteFont, "Mobs " + enemys.Count.ToString(), new Vector2(20, 160), Color.White);
            sb.DrawString(spriteFont, "Player Turrets " + getPlayer().getTurrets().Count.ToString(), new Vector2(20, 80), Color.White);
        }

        /// <summary>
        /// Ends the caller's batch to draw the right-edge glow with additive blending, then reopens
        /// a default batch.
        /// </summary>
        void drawWarningRight(SpriteBatch sb)
        {
            if (warningRight == true)
            {
                sb.End();
                sb.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);
                sb.Draw(sideWarning, new Vector2(1140, 0), null, warningColor, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

                sb.End();
                sb.Begin();
            }
        }

        /// <summary>
        /// Same as the right warning, mirrored with FlipHorizontally at the left edge.
        /// </summary>
        void drawWarningLeft(SpriteBatch sb)
        {
            if (warningLeft == true)
            {
                sb.End();
                sb.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);
                sb.Draw(sideWarning, new Vector2(0, 0), null, warningColor, 0, new Vector2(0, 0), 1, SpriteEffects.FlipHorizontally, 1);
                sb.End();
                sb.Begin();
            }
        }

        /// <summary>
        /// After the side glows, draws the full-screen danger overlay tinted by dangerColor, whose
        /// alpha fades out while the danger lasts.
        /// </summary>
        void drawWarning(SpriteBatch sb)
        {
            if (warningLeft == true || warningRight == true)
            {
                drawWarningLeft(sb);
                drawWarningRight(sb);
                sb.End();
                sb.Begin(SpriteSortMode.FrontToBack, BlendState.Additive);
                sb.Draw(dangerWarning, new Vector2(0, 0), null, dangerColor, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                sb.End();
                sb.Begin();
            }
        }

        /// <summary>
        /// The fade is drawn with NonPremultiplied blending so fadeColor's alpha acts as plain
        /// transparency.
        /// </summary>
        void drawScoreScreen(SpriteBatch sb)
        {

            if (endlessMode == false)
            {
                sb.End();
                sb.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);

                //back everything with a fade away
                sb.Draw(fadeTexture, Vector2.Zero, null, fadeColor, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

                sb.End();
                sb.Begin();

                //draw the win/loss screen
                if (gameLost == false)
                {
                    sb.Draw(scoreReviewBackgroundWin, reviewPosition, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

                    Texture2D star1 = emptyStar, star2 = emptyStar, star3 = emptyStar;

                    // Star count comes from MainData after saveScores has stored this score; a
                    // count other than 1, 2 or 3 leaves all three stars empty.
                    if (MainData.getPlayerStarsForLevel(levelNumber - 1) == 1)
                    {
                        star1 = star;
                    }
                    else if (MainData.getPlayerStarsForLevel(levelNumber - 1) == 2)
                    {
                        star1 = star;
                        star2 = star;
                    }
                    else if (MainData.getPlayerStarsForLevel(levelNumber - 1) == 3)
                    {
                        star1 = star;
                        star2 = star;
                        star3 = star;
                    }

                    sb.Draw(star1, new Vector2(reviewPosition.X + 150, reviewPosition.Y + 70), null, Color.White, 0, new Vector2(0, 0), .6f, SpriteEffects.None, 1);
                    sb.Draw(star2, new Vector2(reviewPosition.X + 250, reviewPosition.Y + 70), null, Color.White, 0, new Vector2(0, 0), .6f, SpriteEffects.None, 1);
                    sb.Draw(star3, new Vector2(reviewPosition.X + 350, reviewPosition.Y + 70), null, Color.White, 0, new Vector2(0, 0), .6f, SpriteEffects.None, 1);


                    //Write out the score
                    drawTextBorder(spriteFont, sb, "SCORE: " + MainData.formatNumber(scoreManager.getScore()), Color.Black, Color.White, 0.7f, 0, new Vector2(reviewPosition.X + 270, reviewPosition.Y + 175));
                }
                else
                {
                    sb.Draw(scoreReviewBackgroundLose, reviewPosition, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                }
            }
            else
            {
                drawScoreEndless(sb);
            }

        }

        /// <summary>
        /// Level 6 always shows a fixed control hint.
        /// </summary>
        void drawHint(SpriteBatch sb)
        {
            if (levelNumber == 6)
            {
                drawTextBorder(spriteFont, sb, "To rotate a MIRROR have it selected and use the trigger buttons!", Color.Black, Color.Gold, 0.6f, 0, new Vector2(650, 150));
            }
        }

        /// <summary>
        /// Endless game over panel: fade, survival background, centred score, and a high score
        /// banner when saveLevelData flagged one.
        /// </summary>
        void drawScoreEndless(SpriteBatch sb)
        {

            sb.End();
            sb.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied);

            //back everything with a fade away
            sb.Draw(fadeTexture, Vector2.Zero, null, fadeColor, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);

            sb.End();
            sb.Begin();

            sb.Draw(scoreReviewBackgroundLose, reviewPosition, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);


            //Write out the score
            drawTextBorder(spriteFont, sb, MainData.formatNumber(scoreManager.getScore()), Color.Black, Color.White, 0.7f, 0, new Vector2(reviewPosition.X + 270, reviewPosition.Y + 175));

            if (newHighScore == true)
            {
                drawTextBorder(spriteFont, sb, " New HighScore!", Color.Black, Color.Gold, 0.8f, 0, new Vector2(reviewPosition.X + 270, reviewPosition.Y + 120));
            }
        }

        /// <summary>
        /// Draws any text at a fixed spot on the left in gold.
        /// </summary>
        public void drawValue(SpriteBatch sb, string text)
        {

            sb.DrawString(spriteFont, text, new Vector2(20, 320), Color.Gold);
        }

        /// <summary>
        /// Origin (0, 0) makes each rock spin about its top-left corner instead of its centre.
        /// </summary>
        void drawRocks(SpriteBatch sb)
        {
            foreach (Rock r in rocks)
            {
                sb.Draw(rockTexture, r.position, null, Color.GhostWhite, r.rotation, new Vector2(0, 0), r.scale, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// The origin is the centre of the unscaled text, so position is where the text is centred;
        /// four copies in backColor offset diagonally by scale pixels form the outline, so at scale
        /// 0.6 they sit ±0.6 px away, and frontColor is drawn last on top.
        /// </summary>
        void drawTextBorder(SpriteFont font, SpriteBatch sb, string text, Color backColor, Color frontColor, float scale, float rotation, Vector2 position)
        {
            Vector2 origin = new Vector2(font.MeasureString(text).X / 2, font.MeasureString(text).Y / 2);

            sb.DrawString(font, text, position + new Vector2(1 * scale, 1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1 * scale, -1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1 * scale, 1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(1 * scale, -1 * scale), backColor, rotation, origin, scale, SpriteEffects.None, 1);

            sb.DrawString(font, text, position, frontColor, rotation, origin, scale, SpriteEffects.None, 1);

        }


    }
}
