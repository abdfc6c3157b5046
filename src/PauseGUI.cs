/*
 * Freezes game time while this object is enabled and sets normal speed again when it is disabled.
 */
using UnityEngine;

public class PauseGUI : MonoBehaviour
{
    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    private void OnDisable()
    {
        Time.timeScale = 1.0f;
    }
}
