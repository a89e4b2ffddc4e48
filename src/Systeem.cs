/*
 * Sets up camera post effects by quality level at startup, then draws the restart screen. Start
 * hides the cursor outside the editor, switches off four named camera effects and turns some back
 * on by quality level. OnGUI reads the Avatar's Death component each frame and shows a "New game"
 * button once startedDead is set. The button calls restart, which clears the saved "Dead" flag,
 * reloads the current level and sets restarting so a full-screen black texture is drawn.
 */
using UnityEngine;

[System.Serializable]
public class Systeem : MonoBehaviour
{
    public Camera mainCamera;
    public Texture blackTexture;
    public bool restarting;

    public void Start()
    {
        // The cursor is hidden only in builds, so it stays visible while working in the editor.
        if (!Application.isEditor) Screen.showCursor = false;
        ((Behaviour)mainCamera.GetComponent("Blur")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("GrayscaleEffect")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("NoiseEffect")).enabled = false;
        ((Behaviour)mainCamera.GetComponent("GlowEffect")).enabled = false;
        // All four effects were just disabled, so any quality level other than 3, 4 or 5 runs with
        // none of them.
        int qualityLevel = QualitySettings.GetQualityLevel();
        if (qualityLevel == 3)
            ((Behaviour)mainCamera.GetComponent("GrayscaleEffect")).enabled = true;
        else if (qualityLevel == 4)
            {
                ((Behaviour)mainCamera.GetComponent("Blur")).enabled = true;
                ((Behaviour)mainCamera.GetComponent("GrayscaleEffect")).enabled = true;
            }
        else if (qualityLevel == 5)
            {
                ((Behaviour)mainCamera.GetComponent("GrayscaleEffect")).enabled = true;
                ((Behaviour)mainCamera.GetComponent("Blur")).enabled = true;
                ((Behaviour)mainCamera.GetComponent("NoiseEffect")).enabled = true;
                ((Behaviour)mainCamera.GetComponent("GlowEffect")).enabled = true;
            }
    }

    public void OnGUI()
    {
        // Checked every GUI pass, so the button appears as soon as the Avatar's Death component
        // marks startedDead.
        if (GameObject.Find("Avatar").GetComponent<Death>().startedDead)
        {
            if (!Application.isEditor) Screen.showCursor = true;
            // A 128 by 32 button centred horizontally, 80 pixels above the bottom edge; on a
            // 1024-wide screen its left edge is at 448.
            if (GUI.Button(new Rect(Screen.width * 0.5f - 64, Screen.height - 80, 128, 32), "New game"))
                restart();
        }
        if (restarting)
            Graphics.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
    }

    public void restart()
    {
        // Stores 0 under "Dead" so the player is not marked dead in the next session.
        PlayerPrefs.SetInt("Dead", 0);
        Application.LoadLevel(Application.loadedLevelName);
        GameObject.Find("Avatar").GetComponent<Death>().startedDead = false;
        restarting = true;
    }
}
