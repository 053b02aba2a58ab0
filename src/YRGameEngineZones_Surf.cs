/*
 * Surf variant of YRGameEngine that builds a zones wave controller and a surf rider. It forwards
 * zone computation and buffer reads to that wave controller. The constructor's _hollow, _height
 * and _pose are not used; those values are instead passed on each call to updateZones and
 * calcZones.
 */
using UnityEngine;

public class YRGameEngineZones_Surf : YRGameEngine
{

    public YRGameEngineZones_Surf(float _hollow, float _height, float _pose, GameplayManager gameplayManager, YRKeyMapping keyMapping) : base (gameplayManager, keyMapping)
    {
        __scoreManager = new YRScoreManager(gameplayManager);
        __riderCtrl.setScoreMgr(__scoreManager);
        Enable();

        // A two-key sequence buffer, which ResetKeySequence clears right away.
        __currentSequence = new UnityEngine.KeyCode[2];
        ResetKeySequence();
    }

    protected override void CreateWave()
    {
        __waveCtrl = new YRWaveCtrlZones_Surf();
        __waveGO = GameObject.Find("WaveMesh");
        InitWaveShader();
    }

    protected override void CreateRider()
    {
        __riderCtrl = new YRRiderCtrlSurf(__cameraCtrl);
        __cameraCtrl.set3DObject(__riderCtrl.get3DObject());
    }

    public void updateZones(float _dt, float _hollow, float _height, float _pose)
    {
		// The camera is updated first, so that getMinColomn reflects the rider's current position
		// before the wave zones are updated from it.
		__cameraCtrl.update(__riderCtrl.x, __riderCtrl.getTravelingCoef(), __riderCtrl.isGoingLeft, __riderCtrl.isGoingLeft);
		int minCol = __cameraCtrl.getMinColomn();

        // This cast relies on __waveCtrl being the YRWaveCtrlZones_Surf built in CreateWave.
        YRWaveCtrlZones_Surf ctrl = (YRWaveCtrlZones_Surf)__waveCtrl;
		ctrl.updateZones(minCol, _dt, _hollow, _height, _pose);
    }

    public void calcZones(int _numCol, float _hollow, float _height, float _pose)
    {
        YRWaveCtrlZones_Surf ctrl = (YRWaveCtrlZones_Surf)__waveCtrl;
        ctrl.calcZones(_numCol, _hollow, _height, _pose);
    }

    public string getBuffer()
    {
        YRWaveCtrlZones_Surf ctrl = (YRWaveCtrlZones_Surf)__waveCtrl;
        return ctrl.getBuffer();
    }
}
