/*
 * Switches between Cinemachine virtual cameras by priority. ChangeCamera gives the chosen index
 * 100 and every other camera 0, so the chosen one goes live. An out-of-range index changes
 * nothing. Restart goes back to camera 0.
 */
namespace LD52.Managment
{
    using Cinemachine;
    using UnityEngine;
    using UnityEngine.Events;

    public class CameraManagerModule : MonoBehaviour
    {
        public CinemachineVirtualCamera[] virtualCameras;

        public void ChangeCamera(int state)
        {
            Debug.LogFormat("{0} - ChangeCamera: {1}", name, state);

            if (state > -1 && state < virtualCameras.Length)
            {
                for (int i = 0; i < virtualCameras.Length; i++)
                {
                    if (i == state)
                    {
                        virtualCameras[i].Priority = 100;
                    }
                    else
                    {
                        virtualCameras[i].Priority = 0;
                    }
                }
            }
        }


        public void Restart()
        {
            ChangeCamera(0);
        }
    }
}
