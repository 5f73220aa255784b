/*
 * On enable, shakes the camera's position vertically for one second: 2 units with 30 vibrato when
 * isStrong, otherwise 1 unit with 10.
 */
using UnityEngine;
using DG.Tweening;

public class SetCamera : MonoBehaviour
{
    public bool isStrong;

    private void OnEnable()
    {
        if (isStrong)
        {
            CameraMgr.self.thisCamera.DOShakePosition(1, new Vector3(0, 2, 0), 30, 90);
        }
        else
        {
            CameraMgr.self.thisCamera.DOShakePosition(1, new Vector3(0, 1, 0), 10, 90);
        }
    }
}
