/*
 * The test takes off in a run and checks that the main camera's column moves with the rider. It
 * then checks that Space switches between the main camera and the second camera and back, along
 * with which of them has the audio listener enabled.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameplayTest
{
	[Fact]
	public void CameraFollowsTheRiderAndSwitchesToTheGoProAndBack()
	{
		StartScene("run");
		TakeOff();
		YRCameraCtrl cameras = Controller.cameraCtrl;
		Camera main = GameObject.Find("CamerasRoot/cam_main").camera;
		Camera goPro = GameObject.Find("CamerasRoot/cam_goPro").camera;
		Transform rider = GameObject.Find("rider_light").transform;
		int column = cameras.getMinColomn();
		Run("key DownArrow 60");
		Assert.NotEqual(column, cameras.getMinColomn());
		Assert.True(rider.localPosition.z > 0f);

		Run("key Space", "frames 1");
		Assert.True(goPro.enabled);
		Assert.False(main.enabled);
		Assert.True(goPro.GetComponentInChildren<AudioListener>().enabled);
		// The second camera sits 0.1 lower in local z than the rider, compared to three decimal
		// places.
		Assert.Equal(rider.localPosition.z, goPro.transform.localPosition.z + 0.1f, 3);

		Run("key Space", "frames 1");
		Assert.True(main.enabled);
		Assert.False(goPro.enabled);
	}
}
