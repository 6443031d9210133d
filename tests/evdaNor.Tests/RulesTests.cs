using System.Collections;
using evdaNor.Engine;
using Microsoft.Xna.Framework;
using Xunit;

namespace evdaNor.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ScoreAddsKillsTakesLostTurretsDownToZeroAndAwardsTheShrinkingClearBonus()
        {
            Director director = new Director(2);
            MainData.gameInProgress = false;
            ScoreManager score = director.getScoreManager();

            score.addEnemyKill(Vector2.Zero);
            Assert.Equal(100, score.getScore());
            score.addTurretDestroyed(Vector2.Zero);
            score.addTurretDestroyed(Vector2.Zero);
            Assert.Equal(0, score.getScore());

            // Sixty updates, a second of play, take 10 from the bonus of 2000; level 2 adds 200.
            for (int i = 0; i < 60; i++)
                score.update();
            score.awardScore(2);
            Assert.Equal(1990 + 200, score.getScore());

            // Each of the four changes floated a text, and each is gone after 40 updates.
            TextManager texts = director.getTextManager();
            Assert.Equal(4, ((IList)GameRun.Field(texts, "texts")).Count);
            for (int i = 0; i < 40; i++)
                texts.update();
            Assert.Empty((IList)GameRun.Field(texts, "texts"));
        }
    }
}
