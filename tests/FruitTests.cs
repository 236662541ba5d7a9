using UnityEngine;
using Xunit;

public class FruitTests : GameTest
{
	[Fact]
	public void FruitHitsOnTheCurrentRopeArePlayedScoredAndDestroyed()
	{
		Load("Level1");
		var apple = Fruit(0, 0);
		var banana = Fruit(0, 1);
		var trigger = BowScript.Instance.bee.GetComponent<DetectTrigger>();

		Hit(apple);
		Engine.Run(0.6f);
		Hit(banana);
		Engine.Run(0.6f);

		Assert.Contains("apple", trigger.row0fruits[0].played);
		Assert.Contains("banana", trigger.row0fruits[1].played);
		Assert.True(apple.transform.parent.gameObject == null);
		Assert.True(banana.transform.parent.gameObject == null);
		// addScore counts every second batch, five a fruit: the second batch of one fruit gives 5.
		Assert.Equal("5", ScoreText);
	}
}
