/*
 * Clears the shared score asset in Awake, so placing it in a scene starts a new tally.
 */
using UnityEngine;

public class ResetScore : MonoBehaviour
{
    [SerializeField]
    private ScoreObject scoreObject;
    private void Awake()
    {
        scoreObject.SetUp();
    }
}
