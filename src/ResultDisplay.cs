/*
 * Shows the final outcome on the results screen. On load it frees the cursor and shows the summary
 * text from the score asset. A button press fills one ResultLine per recorded hand-over, in
 * recording order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultDisplay : MonoBehaviour
{
    [SerializeField]
    private Text resultText;

    [SerializeField]
    private ScoreObject score;

    [SerializeField]
    private Button showResults;

    [SerializeField]
    private ResultLine[] resultLines;

    private void Awake()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        resultText.text = score.GetResults();
        foreach (var item in resultLines)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Indexes resultLines by result number, so there must be at least as many lines as recorded
    /// results.
    /// </summary>
    public void OnShowResultsClick()
    {
        showResults.gameObject.SetActive(false);
        CustomerServiceResult[] results = score.Resuls;
        for (int i = 0; i < results.Length; i++)
        {
            ResultLine line = resultLines[i];
            line.SetValues(results[i]);
            line.gameObject.SetActive(true);
        }        
    }
}
