/*
 * Shows a button that loads the scene at the next build index, moving play on to the next
 * customer's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NextCustomerCavas : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Button nextCustomerButton;

    private void Awake()
    {
        nextCustomerButton.onClick.AddListener(SwitchScene);
    }

    private void SwitchScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
