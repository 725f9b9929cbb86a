/*
 * Polls input each frame: Escape or Home calls Manager.exit, and a left click shows the main
 * behaviour's tap light.
 */
using System;
using UnityEngine;
using UnityObject = UnityEngine.Object;

/// <summary>
/// 窗口安全退出
/// </summary>
public class CheckQuit : UnitySingleton<CheckQuit> {

	public void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home)) {
			Manager.exit();
		}

        if (Input.GetMouseButtonDown(0) && BaseMonoBehaviour.main != null)
        {
            BaseMonoBehaviour.main.showTapLight();
        }
    }

    /// <summary>
    /// Quits through the SDK only on a yes answer; a no answer does nothing.
    /// </summary>
    private void DialogBack(bool yes) {
		if (yes) {
			BralezaSDK.instance.quitGame();
		} else {
		}
	}

	public void init() {
	}
}
