using UnityEngine;
using Xunit;

/// <summary>
/// The worm joints and the charged shot: jobs 9 to 11, and the rules they rest on.
/// </summary>
public class ControlTests : SceneTest
{
	[Fact]
	public void PlayerKeysDriveTheirJointsUntilReleased()
	{
		Play(1);
		var keys = new (KeyCode key, string joint, float speed)[] {
			(KeyCode.Q, "Head1", -100), (KeyCode.E, "Head1", 100), (KeyCode.A, "Tail1", -100), (KeyCode.D, "Tail1", 100),
			(KeyCode.U, "Head2", 100), (KeyCode.O, "Head2", -100), (KeyCode.K, "PincerLeft2", 100), (KeyCode.K, "PincerRight2", 100)
		};
		foreach ((KeyCode key, string joint, float speed) in keys) {
			Frames(1, key);
			AssertMotor(joint, speed, 10);
			Frames(1);
			AssertMotor(joint, 0, 0);
		}
	}

	[Fact]
	public void JointsAnswerAgainAfterReleaseAndSumTheirKeys()
	{
		Play(1);
		Frames(1, KeyCode.Q);
		Frames(1);
		Frames(1, KeyCode.Q);
		AssertMotor("Head1", -100, 10);

		Frames(1, KeyCode.K, KeyCode.J);
		AssertMotor("PincerLeft2", 200, 20);
		Frames(1, KeyCode.I, KeyCode.K);
		AssertMotor("PincerLeft2", 0, 0);
	}

	[Fact]
	public void PincersOpenWithLessForceAndJAndLCrossThem()
	{
		Play(1);
		Frames(1, KeyCode.I);
		AssertMotor("PincerLeft2", -100, 4);
		AssertMotor("PincerRight2", -100, 4);
		Frames(1, KeyCode.J);
		AssertMotor("PincerLeft2", 100, 10);
		AssertMotor("PincerRight2", -100, 4);
		Frames(1, KeyCode.L);
		AssertMotor("PincerLeft2", -100, 4);
		AssertMotor("PincerRight2", 100, 10);
	}

	[Fact]
	public void SingleHingeDrivesUpAndDown()
	{
		Play(1);
		Frames(1, KeyCode.W);
		AssertMotor("Body1", 100, 10);
		Frames(1);
		AssertMotor("Body1", 0, 0);
		Frames(1, KeyCode.S);
		AssertMotor("Body1", -100, 10);
		Frames(1, KeyCode.W, KeyCode.S);
		AssertMotor("Body1", 0, 0);
	}

	[Fact]
	public void HoldingTheShootKeyChargesTheShot()
	{
		Play(1);
		Frames(50, KeyCode.Z);
		Assert.Equal(0, Count("Shot"));
		Frames(1);
		GameObject shot = Host.Live.Find(o => o.name == "Shot");
		Assert.True(shot.GetComponent<MiddleMan.ShotFreefallMover>().enabled);
		Vector3 forward = Find("Gun").transform.forward;
		Assert.Equal(20 * forward.x, shot.rigidbody.velocity.x, 2);
		Assert.Equal(20 * forward.y - 0.196f, shot.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void ChargeStopsAtThreeSecondsAndTheNextWaitsHalfASecond()
	{
		Play(1);
		Find("Gun").transform.rotation = Quaternion.Euler(-90, 0, 0);
		Find("Body1").rigidbody.velocity = new Vector3(2, 0, 0);
		Frames(200, KeyCode.Z);
		Frames(1);
		GameObject shot = Host.Live.Find(o => o.name == "Shot");
		Assert.Equal(2, shot.rigidbody.velocity.x, 3);
		Assert.Equal(50 - 0.196f, shot.rigidbody.velocity.y, 3);

		Frames(10, KeyCode.Z);
		Frames(1);
		Assert.Equal(1, Count("Shot"));
		Frames(30, KeyCode.Z);
		Frames(1);
		Assert.Equal(2, Count("Shot"));
	}
}
