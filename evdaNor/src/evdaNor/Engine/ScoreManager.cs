using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace evdaNor.Engine
{
    /// <summary>
    /// Keeps the score: points for each enemy killed, a loss for each turret destroyed, and a bonus
    /// for clearing a level that shrinks the longer the level takes. The star thresholds in the
    /// level files are set against these figures.
    /// </summary>
    class ScoreManager
    {
        const int killPoints = 100;
        const int turretPoints = 50;
        const int levelPoints = 100;

        Director director;
        SpriteFont font;

        int score;

        /// <summary>
        /// Falls by one every bonusStep updates, 10 a second at 60 updates a second, until it is 0.
        /// </summary>
        int timeBonus = 2000;
        int bonusCounter;
        const int bonusStep = 6;

        public ScoreManager(Director d)
        {
            director = d;
        }

        public int getScore()
        {
            return score;
        }

        public void load(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts//LargeFont");
        }

        public void update()
        {
            if (timeBonus > 0 && ++bonusCounter >= bonusStep)
            {
                bonusCounter = 0;
                timeBonus--;
            }
        }

        public void addEnemyKill(Vector2 position)
        {
            score += killPoints;
            director.getTextManager().addPoints("+" + killPoints, position);
        }

        /// <summary>
        /// The score never drops below zero, so a won level always records a score.
        /// </summary>
        public void addTurretDestroyed(Vector2 position)
        {
            score = Math.Max(0, score - turretPoints);
            director.getTextManager().addNegativePoints("-" + turretPoints, position);
        }

        /// <summary>
        /// Given once when a level is cleared: what is left of the time bonus, plus 100 a level.
        /// </summary>
        public void awardScore(int level)
        {
            int bonus = timeBonus + level * levelPoints;
            score += bonus;
            director.getTextManager().addPoints("+" + bonus, new Vector2(605, 325));
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Survival rounds have no clear bonus.
            if (MainData.levelNumber != 0)
            {
                TextManager.drawTextBorder(font, spriteBatch, "BONUS " + timeBonus, Color.Black, Color.Gold, 0.5f, 0, new Vector2(800, 100));
            }
        }
    }
}
