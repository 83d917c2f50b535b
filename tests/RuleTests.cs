/*
 * Checks gear torque limits, off-track detection and skid smoke by driving the scene through
 * player commands, then reading wheel torques, engine pitch, canvas state and smoke counts.
 */
using UnityEngine;
using Xunit;

//仕事が頼っている決まりごと
public class RuleTests : SceneTest
{
	[Fact]
	public void GearSpeedsGovernTheAccelerator()
	{
		//2速の最低速度より遅いと半分
		run("tap shiftup", "press accel");
		Assert.Equal(50f, wheel(0).motorTorque);
		//1速の最高速度を超えると毎フレーム0から(タコメーターは3で止まる)
		run("tap shiftdown", "wait 350");
		Assert.True(speed > 40);
		Assert.Equal(5f, wheel(0).motorTorque);
		Assert.Equal(3f, pitch);
	}

	[Fact]
	public void OffTrackOnlyWhileEveryTriggerHitsTheGround()
	{
		//地面から出たトリガーははずれる
		run("offtrack 3", "ontrack 1");
		// Calls the trigger's OnTriggerEnter by message with the ground collider, without moving
		// the car.
		car.GetComponent<CheckOffTheTrack>()._triggers[3].SendMessage("OnTriggerEnter", GameObject.Find("Ground").GetComponent<Collider>());
		run("wait 1");
		Assert.False(shown("CanvasOffTheTrack"));
		//トリガーがなければコースアウトしない
		car.GetComponent<CheckOffTheTrack>()._triggers = new GameObject[0];
		run("wait 1");
		Assert.False(shown("CanvasOffTheTrack"));
	}

	[Fact]
	public void SkidNeedsBothTheTurnRateAndTheWheelSpeed()
	{
		// Slide 0.33 and 0.34 at rpm 201, and slide 1 at rpm 200, test each limit from both sides.
		Assert.Equal(0, smokeAt("0.33", 201f));
		Assert.InRange(car.rigidbody.angularVelocity.magnitude, 0.39f, 0.4f);
		Assert.Equal(0, smokeAt("1", 200f));
		Assert.Equal(2, smokeAt("0.34", 201f));
	}

	private static int smokeAt(string slide, float rpm)
	{
		Player.start();
		run("tap slider", "slide " + slide);
		wheel(0).rpm = wheel(1).rpm = rpm;
		run("wait 1");
		return smoke;
	}
}
