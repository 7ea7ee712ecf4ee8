/*
 * Plays the Game scene to check the three lionesses. It covers the breed prompt and the lion's cry
 * within 15 units, the first unmet need shown for its set time, and the level gates. It also
 * covers a successful breeding: the edge effect, the heart, the cub, the saved flag and two added
 * levels. The cubs stay shown across a scene reload, since PlayerPrefs last for the whole run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class BreedingTests : GameTest
{
	static EdgeDetection Edge => Camera.main.GetComponent<EdgeDetection>();

	[Fact]
	public void Breeding_EachLionessGivesItsCubAndTwoLevels_AndTheCubIsShownAgain()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		for (int i = 1; i <= 3; i++)
		{
			MonoBehaviour lioness = Lioness(i);
			GameObject cub = (GameObject)lioness.GetType().GetField("BabyLion" + i).GetValue(lioness);
			// This is exactly the level each lioness needs, since Scenes gives them 10, 20 and 30.
			int level = 10 * i;
			PlayerPrefs.SetInt("leveloflion", level);
			MovePlayer(lioness.transform.position.x, lioness.transform.position.z + 5);
			Engine.Frame();
			Assert.True(Shown("BreedOption" + i));
			Lioness(i).OkBreedButton();
			Engine.Run(1);
			Assert.True(Edge.enabled && Edge.edgesOnly > 0.3f && Edge.edgesOnly < 0.7f);
			Engine.Run(1.5f);
			Assert.True(Shown("Heart") && cub.activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("Breeding" + i));
			Engine.Run(5);
			Assert.False(Shown("Heart") || Edge.enabled);
			Assert.Equal(level + 2, PlayerPrefs.GetInt("leveloflion"));
		}
		Engine.LoadScene(1);
		Engine.Frame();
		Assert.True(Shown("BabyLion1") && Shown("BabyLion2") && Shown("BabyLion3"));
	}

	[Fact]
	public void Breeding_PromptWithTheLionsCryWithin15Units_GoneBeyond()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		for (int i = 1; i <= 3; i++)
		{
			Vector3 at = Lioness(i).transform.position;
			// 14 units in and 16 out bracket the 15-unit reach.
			MovePlayer(at.x + 14, at.z);
			ClearLog();
			Engine.Frame();
			Assert.True(Shown("BreedOption" + i));
			Assert.Equal(new[] { "Play lion" }, Lines("Play "));
			MovePlayer(at.x + 16, at.z);
			Engine.Frame();
			Assert.False(Shown("BreedOption" + i));
		}
	}

	[Fact]
	public void Breeding_TiredHungryOrThirstyShowsOnlyTheFirstMessageForTwoSeconds()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		PlayerPrefs.SetInt("leveloflion", 30);
		string[] bars = { "Energy", "Hunger", "Thirst" };
		string[] messages = { "SorryForEnergy", "SorryForHunger", "SorryForThirst" };
		for (int i = 1; i <= 3; i++)
			for (int low = 0; low < 3; low++)
			{
				for (int bar = 0; bar < 3; bar++)
					Find<Slider>(bars[bar]).value = bar >= low ? 5 : 100;
				Lioness(i).OkBreedButton();
				Assert.Equal(new[] { messages[low] }, messages.Where(Shown));
				Engine.Run(1.9f);
				Assert.True(Shown(messages[low]));
				Engine.Run(0.2f);
				Assert.DoesNotContain(messages, Shown);
				Assert.False(Edge.enabled);
			}
	}

	[Fact]
	public void Breeding_LevelMessagesForThreeSeconds_ForANewPlayerToo()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		Lioness(2).OkBreedButton();
		// Lioness 2 needs level 20 and the player is at 10, so only its own level message shows.
		Assert.True(Shown("Level20Required") && !Shown("Level30Required"));
		Assert.Equal(10, PlayerPrefs.GetInt("leveloflion"));
		Engine.Run(2.9f);
		Assert.True(Shown("Level20Required"));
		Engine.Run(0.2f);
		Assert.False(Shown("Level20Required"));

		PlayerPrefs.DeleteAll();
		Lioness(3).OkBreedButton();
		Assert.True(Shown("Level30Required") && !Shown("Level20Required"));
		Engine.Run(3.1f);
		Assert.False(Shown("Level30Required") || Edge.enabled);
	}
}
