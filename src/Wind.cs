/*
 * Sways up to ten tree transforms independently. Start collects them into an array and gives each
 * its own phase counter, speed between 0.3 and 1.1, and strength between 2 and 5 degrees. Update
 * advances each phase by frame time times speed and sets the tree's rotation from the sine of that
 * phase.
 */
using UnityEngine;

[System.Serializable]
public class Wind : MonoBehaviour
{
    public Transform treeA;
    public Transform treeB;
    public Transform treeC;
    public Transform treeD;
    public Transform treeE;
    public Transform treeF;
    public Transform treeG;
    public Transform treeH;
    public Transform treeI;
    public Transform treeJ;
    public float rotTime = 0.0f;
    public UnityScript.Lang.Array trees;
    public UnityScript.Lang.Array times;
    public UnityScript.Lang.Array speeds;
    public UnityScript.Lang.Array strengths;
    private int numberOfTrees;

    public void Start()
    {
        trees = new UnityScript.Lang.Array(new object[] {treeA, treeB, treeC, treeD, treeE, treeF, treeG, treeH, treeI, treeJ});
        // Always ten, since unassigned tree slots still occupy entries in the array.
        numberOfTrees = trees.length;
        times = new UnityScript.Lang.Array();
        speeds = new UnityScript.Lang.Array();
        strengths = new UnityScript.Lang.Array();
        for (int i = 0; i < numberOfTrees; i++){
            times[i] = 0.0f;
            speeds[i] = Random.Range(0.3f, 1.1f);
            strengths[i] = Random.Range(2.0f, 5.0f);
        }
    }

    public void Update()
    {
        for (int i = 0; i < numberOfTrees; i++){
            times[i] = (float)times[i] + Time.deltaTime * (float)speeds[i];
            ((Transform)trees[i]).rotation = Quaternion.Euler(270, 0, Mathf.Sin((float)times[i]) * (float)strengths[i]);
        }
    }
}
