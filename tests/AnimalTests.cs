/*
 * Plays the Game scene frame by frame to check the animals. They idle until the player comes near,
 * then chase with a cry and attack, draining the player's health until the lion dies. A killed
 * animal drops a heart and comes back at its start with full health, and key B or a lioness's
 * breed button sends the animals home. Time moves in fixed 0.02 s frames, so each pair of waits
 * brackets a timer from both sides.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimalTests : GameTest
{
	static HarmfullAnimals Animal(string name) => Find<HarmfullAnimals>(name);

	[Fact]
	public void Animal_IdlesThenChasesWithItsCryAndAttacks()
	{
		Engine.LoadScene(1);
		HarmfullAnimals wolf = Animal("STANDARD_WOLF");
		Animation animation = wolf.GetComponent<Animation>();
		Engine.Run(1);
		Assert.True(animation.IsPlaying("idle"));
		// The wolf is animal 0 on Scenes' circle, so it starts at (100, 0, 0).
		Assert.Equal(new Vector3(100, 0, 0), wolf.transform.position);
		Assert.Empty(Lines("Play wolf"));
		MovePlayer(55, 0);
		Engine.Run(1);
		Assert.True(animation.IsPlaying("RunOrWalk"));
		Assert.Single(Lines("Play wolf"));
		// With the player at x 55, 45 units away, one second only starts the chase, leaving the
		// wolf's x between 96 and 97.
		Assert.InRange(wolf.transform.position.x, 96, 97);
		Engine.Run(11);
		Assert.True(animation.IsPlaying("attack"));
		float health = Find<Slider>("Health").value;
		Assert.InRange(health, 1, 90);
		MovePlayer(30, 0);
		Engine.Run(1.1f);
		Assert.Equal(health, Find<Slider>("Health").value);
	}

	[Fact]
	public void Player_TakesTheDamageAndDiesAtZero_ThenTheAttacksStop()
	{
		Engine.LoadScene(1);
		Slider health = Find<Slider>("Health");
		health.value = 20;
		MovePlayer(90, 0);
		Engine.Run(1.5f);
		// Scenes sets the damage to 10 per hit: one hit in 1.5 s takes 20 to 10, and the next
		// takes it to 0 and kills the lion; the three seconds after that show that no further hits
		// land.
		Assert.Equal(10, health.value);
		Assert.True(StaticVariables.isAlive);
		Engine.Run(1);
		Assert.Equal(0, health.value);
		Assert.False(StaticVariables.isAlive);
		Engine.Run(3);
		Assert.Equal(0, health.value);
	}

	[Fact]
	public void Animal_KilledLeavesAHeartAndComesBackAtFullHealth()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		HarmfullAnimals wolf = Animal("STANDARD_WOLF");
		wolf.transform.position = new Vector3(80, 0, 10);
		MovePlayer(85, 10);
		Engine.Frame();
		wolf.Get_Hit(40);
		Assert.Equal(60, wolf.enemyHealht.value);
		Assert.False(wolf.isDead);
		// 40 and then 60 bring 100 hit points to exactly 0, the death case.
		wolf.Get_Hit(60);
		Assert.True(wolf.isDead && wolf.GetComponent<Animation>().IsPlaying("Death"));
		Engine.Run(1);
		wolf.Get_Hit(10);
		Engine.Run(1.9f);
		Assert.False(Shown("HeartProp(Clone)"));
		Engine.Run(0.2f);
		// The heart clone appears between 2.9 and 3.1 s after death, 2 units above the wolf.
		Assert.Equal(new Vector3(80, 2, 10), GameObject.Find("HeartProp(Clone)").transform.position);
		Assert.False(wolf.GetComponent<SkinnedMeshRenderer>().enabled || wolf.GetComponent<BoxCollider>().enabled);
		Assert.Equal(100, Find<Slider>("Health").value);
		MovePlayer(70, 0);
		Engine.Run(9.8f);
		// By 12.9 s the wolf is back at its start, and the heart has not been copied a second
		// time.
		Assert.Equal(new Vector3(100, 0, 0), wolf.transform.position);
		Assert.Single(Engine.Objects, o => o.name == "HeartProp(Clone)");
		Engine.Run(0.2f);
		Assert.True(wolf.GetComponent<SkinnedMeshRenderer>().enabled && wolf.GetComponent<BoxCollider>().enabled);
		Assert.Equal(100, wolf.enemyHealht.value);
		Assert.Equal(100, wolf.hitPoints);
	}

	[Fact]
	public void Animal_EatenLeavesNoHeartAndComesBack()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		HarmfullAnimals wolf = Animal("STANDARD_WOLF");
		wolf.transform.position = new Vector3(80, 0, 10);
		wolf.Get_Hit(100);
		wolf.afterEaten();
		Assert.False(wolf.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.Equal(new Vector3(100, 0, 0), wolf.transform.position);
		Engine.Run(3.5f);
		Assert.False(Shown("HeartProp(Clone)"));
		Engine.Run(7);
		Assert.True(wolf.GetComponent<SkinnedMeshRenderer>().enabled);
	}

	[Fact]
	public void Animal_KeyBAndBreedingSendTheAnimalsBack()
	{
		Engine.LoadScene(1);
		Engine.Frame();
		HarmfullAnimals fox = Animal("FOX");
		Vector3 start = fox.transform.position;
		fox.transform.position = new Vector3(60, 0, 60);
		Engine.PressKey(KeyCode.B);
		Engine.Frame();
		Assert.Equal(start, fox.transform.position);

		fox.transform.position = new Vector3(60, 0, 60);
		fox.Get_Hit(30);
		HarmfullAnimals zebra = Animal("ZEBRA");
		Vector3 zebraStart = zebra.transform.position;
		for (int i = 1; i <= 3; i++)
		{
			zebra.transform.position = new Vector3(60, 0, 60);
			Lioness(i).OkBreedButton();
			Assert.Equal(zebraStart, zebra.transform.position);
		}
		// The presses also restore the fox's hit points, which were 70 after the 30 damage, to
		// 100.
		Assert.Equal(start, fox.transform.position);
		Assert.Equal(100, fox.hitPoints);

		// The hit box is now a separate object, so the check is on the fox's own collider, which
		// death turns off and Lioness1's button turns back on.
		fox.ObjectOfCollide = new GameObject("FoxHitBox");
		fox.ObjectOfCollide.AddComponent<BoxCollider>();
		fox.Get_Hit(100);
		Engine.Run(3.1f);
		Assert.False(fox.GetComponent<BoxCollider>().enabled);
		Find<Breeding>("Lioness1").OkBreedButton();
		Assert.True(fox.GetComponent<BoxCollider>().enabled && fox.GetComponent<SkinnedMeshRenderer>().enabled);
	}
}
