/*
 * Builds and runs a level select menu: twenty level icons in a five-by-four grid, a pad-driven
 * highlight, an info panel for the selected level, and actions to play, go back or start a new
 * game. LoadContent loads the textures and then fills the levels array in index order, since each
 * icon's lock state and position are taken from the icon before it. Update advances the load delay
 * and the pulse counters, and HandleInput then moves the highlight and acts on button presses.
 * Draw reads the same levels array and selectPosition to render the grid and the panel.
 */
using System;
using GameStateManagement;
using Fort;
using evdaNor;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Fort
{
    /// <summary>
    /// A GameStateManagement screen. Its state is the levels array plus selectPosition, the index
    /// of the chosen icon, kept in 0 to LEVEL_AMOUNT - 1 by the move methods.
    /// </summary>
    class LevelSelectScreen:GameScreen
    {
        /// <summary>
        /// The number of icons. The grid logic in loadIcon and the move methods assumes rows of
        /// five, which gives four rows for twenty levels.
        /// </summary>
        const int LEVEL_AMOUNT = 20;
        /// <summary>
        /// Per-level display data. Because this is a struct, reading levels[i] into a local gives a
        /// copy, so loadIcon has to write the finished copy back into the array.
        /// </summary>
        struct levelIcon
        {
            public string name;
            public int levelNumber;
            public Vector2 position;
            public int grade;
            public bool isLocked;
            public bool isHighLighted;
            public int playerScore;
            public int playerStars;
        }

        /// <summary>
        /// Its Update is called from this screen's Update, and moveHighlighter, HandleInput and the
        /// button handlers all read new presses from it.
        /// </summary>
        InputHelper inputHelper = new InputHelper();
        /// <summary>
        /// Rises by 0.002 per frame for the first half of each 100-frame cycle and falls
        /// afterwards. It is clamped so it never goes below 1.1.
        /// </summary>
        float pulseScale = 1.1f;
        int LIMIT = 100;

        ContentManager content;
        SpriteFont gameFont;
        InputHelper input = new InputHelper() ;
        bool mBoxUp = false;
        /// <summary>
        /// Top-left anchor of the info panel. Its stars and text are placed as offsets from this
        /// point.
        /// </summary>
        Vector2 infoPosition = new Vector2(800, 250);

        Texture2D selectLevel;
        Texture2D back;
        Texture2D playLevel;
        Texture2D newGame;
        Texture2D trialVersion;
        /// <summary>
        /// Frames counted since the screen opened or the last message box closed. Once it passes
        /// 50, Update sets moved and HandleInput lets A start a level.
        /// </summary>
        int loadTimer = 0;
        int timer = 0;

        /// <summary>
        /// The index is the level number minus one.
        /// </summary>
        levelIcon[] levels = new levelIcon[LEVEL_AMOUNT];
        int selectPosition = 0;
        Texture2D iconTexture;
        Vector2 highlightPosition;
        /// <summary>
        /// Gates goBack and startLevel, so an early B or A press is ignored until the load delay
        /// has passed.
        /// </summary>
        bool moved = false;
        Texture2D iconSelect;
        Texture2D infoBackground;
        Texture2D star;
        Texture2D emptyStar;
        Texture2D background;
        Texture2D lockedIcon;
        public LevelSelectScreen()
        {
            // The screen takes half a second to transition off when it is removed.
            TransitionOffTime = TimeSpan.FromSeconds(0.5);   

        }

        public override void LoadContent()
        {
            // The manager is created only on the first load, so a repeated LoadContent reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            lockedIcon = content.Load<Texture2D>("Menu//LevelSelect//Lock");
            background = content.Load<Texture2D>("Menu//background");

            iconTexture = content.Load<Texture2D>("Menu//LevelSelect//LevelIcon");
            iconSelect = content.Load<Texture2D>("Menu//LevelSelect//IconSelect");
            newGame = content.Load<Texture2D>("Menu//newGame");
            selectLevel = content.Load<Texture2D>("Menu//SelectLevel"); // header at top of screen
            back = content.Load<Texture2D>("Menu//Back"); // back button
            playLevel = content.Load<Texture2D>("Menu//PlayGame");
            gameFont = content.Load<SpriteFont>("Menu//menufont");
            infoBackground = content.Load<Texture2D>("Menu//LevelSelect//InfoBackground");

            star = content.Load<Texture2D>("Menu//LevelSelect//Star");
            emptyStar = content.Load<Texture2D>("Menu//LevelSelect//EmptyStar");

            // Runs after the textures load and reads saved progress from MainData to build every
            // icon.
            setLevelIcons();
            // The trial banner texture is loaded only in trial mode. showTrialMode draws it under
            // the same condition, so it is never drawn while unloaded.
            if (MainData.trialModeStatus == true)
            {
                trialVersion = content.Load<Texture2D>("Sprites//TrialVersion");
            }
            // Resets the game clock so the time spent loading does not show up as one long frame.
            ScreenManager.Game.ResetElapsedTime();
            
        }

        private void setLevelIcons()
        {

                // The loop must run in ascending order, because loadIcon for index i reads the
                // lock state, stars and position of index i - 1.
                for (int i = 0; i < LEVEL_AMOUNT; i++)
                {
                    loadIcon(i);
                   
                }
        }

        /// <summary>
        /// Fills one icon from MainData and from its neighbours. Example: index 7 takes the row
        /// start at index 5, (150,270), and steps 128 right twice to (406,270).
        /// </summary>
        private void loadIcon(int value)
        {
            levelIcon tempIcon = levels[value];

            // give level a number
            tempIcon.levelNumber = value + 1;

            // get name and assign to Instance Icon
            tempIcon.name = MainData.getLevelName((value + 1).ToString());


            // get player stats per level
            tempIcon.playerScore = MainData.getPlayerScoreForLevel(value);
            // Stars earned decide whether the next level unlocks. Zero stars here locks the
            // following icon.
            tempIcon.playerStars = MainData.getPlayerStarsForLevel(value);

            // locked status
            if (tempIcon.levelNumber > 1)
            {
                // A level is locked when the one before it is locked or has no stars, so one
                // unplayed level locks every level after it.
                if (levels[tempIcon.levelNumber - 2].isLocked)
                {
                    tempIcon.isLocked = true;
                }
                else if (levels[tempIcon.levelNumber - 2].playerStars == 0)
                {
                    tempIcon.isLocked = true;
                }
            }

            // In trial mode every level above 5 is locked, whatever the saved progress says.
            if (MainData.trialModeStatus == true && tempIcon.levelNumber > 5)
            {
                tempIcon.isLocked = true;
            }

            // set position
          

            if (value == 0)
            {
                // The first icon anchors the grid. Every other position is derived from it.
                tempIcon.position = new Vector2(150, 150);
            }
            else if (value == 5)
            {
                // Indices 5, 10 and 15 each start a new row 120 pixels below the first icon of the
                // row above.
                tempIcon.position = levels[0].position;
                tempIcon.position.Y += 120;
                
            }
            else if (value == 10)
            {
                tempIcon.position = levels[5].position;
                tempIcon.position.Y += 120;
            }
            else if(value == 15)
            {
                tempIcon.position = levels[10].position;
                tempIcon.position.Y += 120;
            }else if(value == 20)
            {
                tempIcon.position = levels[15].position;
                tempIcon.position.Y += 120;
            }
            else if (value == 25)
            {
                tempIcon.position = levels[20].position;
                tempIcon.position.Y += 120;
            }
            else if (value == 30)
            {
                tempIcon.position = levels[25].position;
                tempIcon.position.Y += 120;
            }
            else
            {
                // Every other icon sits 128 pixels to the right of the previous index, giving five
                // columns per row.
                tempIcon.position = levels[value-1].position;
                tempIcon.position.X += 128;
            }

            



            // position within array
            levels[value] = tempIcon;
        }

        public override void UnloadContent()
        {

            // Releases every asset loaded through this screen's own content manager.
            content.Unload();
        }



        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Counters and input only advance while the screen has focus, so a message box on top
            // pauses them.
            if (IsActive)
            {
                inputHelper.Update();
                

                // loadTimer is also incremented in HandleInput, so the threshold of 50 can be
                // reached in fewer than 50 Update calls.
                if (loadTimer > 50)
                {
                    moved = true;
                }
                else
                {
                    loadTimer ++;
                }
                timer++;

                // Example: with LIMIT 100, frames 1 to 49 grow the scale, frames 50 to 100 shrink
                // it, and frame 101 resets the counter.
                if (timer < (LIMIT / 2))
                {
                    pulseScale += 0.002f;
                    
                }
                else if (timer > LIMIT)
                {
                    timer = 0;
                }
                else
                {
                    pulseScale -= 0.002f;
                }
                if (pulseScale < 1.1f)
                {
                    pulseScale = 1.1f;
                }

            }
                

        }

        /// <summary>
        /// Applies at most one move per direction from this frame's new presses, then marks the
        /// icon at the new index as highlighted.
        /// </summary>
        private void moveHighlighter()
        {
            int oldValue = selectPosition;



            // Up and down are checked before right and left, so a frame that presses several
            // directions applies them in that order.
            if (inputHelper.IsNewPress(Buttons.DPadUp) || inputHelper.IsNewPress(Buttons.LeftThumbstickUp))
            {
                moveUp();

            }
            if (inputHelper.IsNewPress(Buttons.DPadDown) || inputHelper.IsNewPress(Buttons.LeftThumbstickDown))
            {

                moveDown();
            }
            if (inputHelper.IsNewPress(Buttons.DPadRight) || inputHelper.IsNewPress(Buttons.LeftThumbstickRight))
            {
                moveRight();
            }
            if (inputHelper.IsNewPress(Buttons.DPadLeft) || inputHelper.IsNewPress(Buttons.LeftThumbstickLeft))
            {
                moveLeft();
            }

            // The highlight is matched by position. Every grid position is distinct, so exactly
            // one icon ends up highlighted.
            highlightPosition = levels[selectPosition].position;
            

            for (int i = 0; i < LEVEL_AMOUNT; i++)
            {
                if (highlightPosition == levels[i].position)
                {
                    levels[i].isHighLighted = true;
                    
                }
                else
                {
                    levels[i].isHighLighted = false;
                }

                
            }

            // The move sound plays only when the index actually changed.
            if (oldValue != selectPosition) MainData.soundBank.PlayCue("MenuMove");

        }

        /// <summary>
        /// Any index above 0 steps back by one, which also moves from the first column to the end
        /// of the row above. Index 0 wraps to 19, the last icon.
        /// </summary>
        private void moveLeft()
        {
           
            if (selectPosition > 0 || selectPosition > 5 || selectPosition > 10|| selectPosition > 15 || selectPosition > LEVEL_AMOUNT || selectPosition > 25)
            {
                selectPosition--;
            }
            else if (selectPosition == 0)
            {
                selectPosition = 19;
            }


        }
        
        /// <summary>
        /// Any index below 20 steps forward. Stepping past 19 gives 20, which the final check turns
        /// back into 0, so the last icon wraps to the first.
        /// </summary>
        private void moveRight()
        {
            
            if (selectPosition < 5 ||selectPosition < 10||selectPosition < 15||selectPosition < LEVEL_AMOUNT)
            {
                selectPosition ++;

                
            }

            else if (selectPosition == LEVEL_AMOUNT)
            {
                selectPosition = 0;
            }

            if (selectPosition == LEVEL_AMOUNT)
            {
                selectPosition = 0;
            }
        }
        /// <summary>
        /// Moves up one row of five. Example: from the top row, index 3 wraps to 18 in the bottom
        /// row.
        /// </summary>
        private void moveUp()
        {

            if(selectPosition >= 0 && selectPosition < 5)
            {
                selectPosition+=15;
            }
            else
            {
                selectPosition -= 5;
            }

        }
        
        /// <summary>
        /// Moves down one row. Example: from the bottom row, index 17 wraps to 2 in the top row.
        /// </summary>
        private void moveDown()
        {
            if (selectPosition >= 15 && selectPosition < (LEVEL_AMOUNT ))
            {
                selectPosition-=15;
            }
            else
            {
                selectPosition += 5;
            }

        }

        

        public override void HandleInput(InputState input)
        {

            // Throws if no InputState is passed. Everything after this reads presses through
            // inputHelper.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = MainData.playerIndex;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];

            // Runs every call, so the highlight can move even during the load delay.
            moveHighlighter();

            // A is ignored until the load delay has passed, and loadTimer keeps counting here
            // until it does.
            if (loadTimer > 50)
            {
                if (inputHelper.IsNewPress(Buttons.A))
                {
                    startLevel();
                }
            }
            else
            {
                loadTimer++;
            }


            // B and X are handled without the load delay. goBack still checks moved itself.
            if (inputHelper.IsNewPress(Buttons.B))
            {
                goBack();
            }
            

            if (inputHelper.IsNewPress(Buttons.X))
            {
                newGameB();
            }

        }

        /// <summary>
        /// Opens a confirmation box and wires both outcomes to handlers on this screen.
        /// </summary>
        private void newGameB()
        {
            MainData.soundBank.PlayCue("Accept");

            MessageBoxScreen confirmNewGame = new MessageBoxScreen("Start New Game ?");
            confirmNewGame.Accepted += Confirm;
            confirmNewGame.Cancelled += decline;
            ScreenManager.AddScreen(confirmNewGame, MainData.controllingPlayer);
        }

        /// <summary>
        /// Cancelling resets the load delay, so A and B are held back again briefly after the box
        /// closes.
        /// </summary>
        void decline(object sender, PlayerIndexEventArgs e)
        {
            
            moved = false;
            this.loadTimer = 0 ;
        }

        /// <summary>
        /// Resets player progress through MainData and closes this screen.
        /// </summary>
        void Confirm(object sender, PlayerIndexEventArgs e)
        {
            MainData.newPlayer();
            
            moved = false;
            this.loadTimer = 0;
            ScreenManager.RemoveScreen(this);
        }

        /// <summary>
        /// Leaves only once moved is set, so a B press made right after opening is ignored.
        /// </summary>
        private void goBack()
        {
            if (moved == true) // blocks backwards movement too soon
            {
                MainData.soundBank.PlayCue("Back");
                ScreenManager.RemoveScreen(this);
            }
        }

        /// <summary>
        /// Starts the selected level if it is unlocked. GameplayScreen gets selectPosition + 1 as
        /// its level number. If moved is not yet set, the press only sets it.
        /// </summary>
        private void startLevel()
        {
            if (moved == true)
            {
                if (levels[selectPosition].isLocked == false)
                {
                    MainData.soundBank.PlayCue("Accept");
                    PlayerIndex playerIndex = PlayerIndex.One;
                    LoadingScreen.Load(ScreenManager, true, playerIndex, new GameplayScreen(selectPosition + 1));
                }
                else
                {
                    // A locked level plays the error cue and the screen stays open.
                    MainData.soundBank.PlayCue("Error");
                }
            }
            else
            {
                moved = true;
            }
        }

        

        /// <summary>
        /// Draws the static art first, then the panel and icons on top, all in one sprite batch.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            spriteBatch.Draw(background, new Vector2(0, 0), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            spriteBatch.Draw(selectLevel, new Vector2(800, 110), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            spriteBatch.Draw(back, new Vector2(100, 600), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            spriteBatch.Draw(playLevel, new Vector2(860, 550), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);

            drawInfoWindow(spriteBatch);
            drawIcons(spriteBatch);
          
            showTrialMode(spriteBatch);
            spriteBatch.End();

            // While the screen transitions, the back buffer fades by the inverse of the transition
            // alpha.
            if (TransitionPosition > 0)
            ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            

        }

        /// <summary>
        /// Shows the selected level's stars, name and score in the panel anchored at infoPosition.
        /// </summary>
        private void drawInfoWindow(SpriteBatch spriteBatch)
        {
            
            spriteBatch.Draw(infoBackground, infoPosition, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            
            // info window stars
            Texture2D drawStar1 = emptyStar;
            // All three stars start empty. A star count other than 1, 2 or 3 leaves all three
            // empty.
            Texture2D drawStar2 = emptyStar;
            Texture2D drawStar3 = emptyStar;

            if(levels[selectPosition].playerStars == 1)
            {
                drawStar1 = star;
            }
            else if (levels[selectPosition].playerStars == 2)
            {
                drawStar1 = star;
                drawStar2 = star;
            }
            else if (levels[selectPosition].playerStars == 3)
            {
                drawStar1 = star;
                drawStar2 = star;
                drawStar3 = star;
            }

            spriteBatch.Draw(drawStar1, new Vector2(infoPosition.X + 20, infoPosition.Y + 80), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            spriteBatch.Draw(drawStar2, new Vector2(infoPosition.X + 150, infoPosition.Y + 80), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            spriteBatch.Draw(drawStar3, new Vector2(infoPosition.X + 280, infoPosition.Y + 80), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);

            // drawTextBorder centres text on its position, so the name is centred 200 pixels right
            // of the panel's edge.
            drawTextBorder(gameFont, spriteBatch, levels[selectPosition].name, Color.Black, Color.White, 1f, 0, new Vector2(infoPosition.X + 200, infoPosition.Y + 50));

            drawTextBorder(gameFont, spriteBatch, "SCORE: " + MainData.formatNumber(levels[selectPosition].playerScore), Color.Black, Color.White, 1f, 0, new Vector2(infoPosition.X + 200, infoPosition.Y + 220));
        }

        private void drawHighlight(SpriteBatch spriteBatch)
        {
            
           
        }

        /// <summary>
        /// Draws in index order, so an icon's highlight frame is drawn over any icon with a lower
        /// index.
        /// </summary>
        private void drawIcons(SpriteBatch spriteBatch)
        {

                for (int i = 0; i < LEVEL_AMOUNT; i++)
                {
                    drawIcon(spriteBatch, i);
                }

            
        }

        /// <summary>
        /// Draws one icon: the highlight frame if selected, the body tinted by lock state, small
        /// stars, then the level number.
        /// </summary>
        private void drawIcon(SpriteBatch spriteBatch, int iconLevel)
        {
            if (levels[iconLevel].isHighLighted == true)
            {
                // The frame is offset by (-40,-35) so it surrounds the icon, and it is drawn
                // before the icon so it sits behind it.
                spriteBatch.Draw(iconSelect, new Vector2(levels[iconLevel].position.X - 40, levels[iconLevel].position.Y - 35), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                 
                if (levels[iconLevel].isLocked == false)
                {
                    spriteBatch.Draw(iconTexture, new Vector2(levels[iconLevel].position.X, levels[iconLevel].position.Y), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                }
                else
                {
                    // A locked icon is greyed, with the lock texture drawn over it at the same
                    // position.
                    spriteBatch.Draw(iconTexture, levels[iconLevel].position, null, Color.Gray, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                    spriteBatch.Draw(lockedIcon, levels[iconLevel].position, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);

                }
            }
            else
            {
                if (levels[iconLevel].isLocked == false)
                {
                    // An unlocked icon that is not highlighted is drawn with alpha 200, so the
                    // highlighted one stands out.
                    spriteBatch.Draw(iconTexture, levels[iconLevel].position, null, new Color(255, 255, 255, 200), 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                }
                else
                {
                    spriteBatch.Draw(iconTexture, levels[iconLevel].position, null, Color.Gray, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                    spriteBatch.Draw(lockedIcon, levels[iconLevel].position, null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
                }

            }

            // Stars are drawn at 0.2 scale and spread around the icon centre. One star is at x+25,
            // two at x+12 and x+37, three at x+5, x+25 and x+45.
            if(levels[iconLevel].playerStars == 1)
            {
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 25, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
            }
            else if (levels[iconLevel].playerStars == 2)
            {
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 12, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 37, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
            }
            else if (levels[iconLevel].playerStars == 3)
            {
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 5, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 25, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
                spriteBatch.Draw(star, new Vector2(levels[iconLevel].position.X + 45, levels[iconLevel].position.Y + 40), null, Color.White, 0f, new Vector2(0f, 0f), 0.2f, SpriteEffects.None, 1);
            }



            // The level number is the index plus one, centred 35 right and 25 down from the icon
            // corner.
            if (levels[iconLevel].isLocked == false)
            {
                if (iconLevel < 9)
                {
                    drawTextBorder(gameFont, spriteBatch, (iconLevel+1).ToString(), Color.Black, Color.White, 1f, 0, new Vector2(levels[iconLevel].position.X + 35, levels[iconLevel].position.Y + 25));

                }
                else
                {
                    drawTextBorder(gameFont, spriteBatch, (iconLevel+1).ToString(), Color.Black, Color.White, 1f, 0, new Vector2(levels[iconLevel].position.X + 35, levels[iconLevel].position.Y + 25));
                }
            }
            else
            {
                if (iconLevel < 9)
                {
                    drawTextBorder(gameFont, spriteBatch, (iconLevel+1).ToString(), Color.Black, Color.White, 1f, 0, new Vector2(levels[iconLevel].position.X + 35, levels[iconLevel].position.Y + 25));
                }
                else
                {
                    drawTextBorder(gameFont, spriteBatch, (iconLevel+1).ToString(), Color.Black, Color.White, 1f, 0, new Vector2(levels[iconLevel].position.X + 35, levels[iconLevel].position.Y + 25));
                }
            }

        }

        /// <summary>
        /// Draws text with an outline. Four backColor copies are offset diagonally by scale pixels,
        /// e.g. (±1,±1) at scale 1, then the front text goes on top.
        /// </summary>
        private void drawTextBorder(SpriteFont font, SpriteBatch sb, string text, Color backColor, Color frontColor, float scale, float rotation, Vector2 position)
        {
            // The origin is half the measured size, so position marks the centre of the text
            // rather than its corner.
            Vector2 fontOrigin = new Vector2(font.MeasureString(text).X / 2f, font.MeasureString(text).Y / 2f);
            sb.DrawString(font, text, position + new Vector2(1f * scale, 1f * scale), backColor, rotation, fontOrigin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1f * scale, -1f * scale), backColor, rotation, fontOrigin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(-1f * scale, 1f * scale), backColor, rotation, fontOrigin, scale, SpriteEffects.None, 1);
            sb.DrawString(font, text, position + new Vector2(1f * scale, -1f * scale), backColor, rotation, fontOrigin, scale, SpriteEffects.None, 1);

            sb.DrawString(font, text, position, frontColor, rotation, fontOrigin, scale, SpriteEffects.None, 1);
        }


        /// <summary>
        /// Draws the trial banner over the menu, but only in trial mode.
        /// </summary>
        private void showTrialMode(SpriteBatch sb)
        {
            if (MainData.trialModeStatus == true)
            {
                sb.Draw(trialVersion, new Vector2(120, 240), null, Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1);
            }
        }


        


    }
}
