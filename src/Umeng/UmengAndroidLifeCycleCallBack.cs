/*
 * Forwards Unity pause, resume and quit events to the Analytics session calls, and stays alive
 * across scene loads.
 */
using System;
using UnityEngine;

namespace Umeng {
    public class UmengAndroidLifeCycleCallBack : MonoBehaviour {

        void Awake() {
            // Kept across scene changes so later pauses still reach Analytics.
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
        }

        void OnApplicationPause(bool isPause) {
            if (isPause) {
                Analytics.onPause();
            } else {
                Analytics.onResume();
            }
        }

        void OnApplicationQuit() {
            Analytics.onKillProcess();
        }
    }
}
