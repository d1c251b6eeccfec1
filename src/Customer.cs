/*
 * Drives one customer's dialogue: a single opening question, then a set of question buttons whose
 * answers play as video clips. The opening question appears only after ShowDefaultQuestion is
 * called. Each played clip uses up one of four questions, and the buttons stay hidden while a clip
 * plays. When the count reaches zero, the buttons do not come back. The customer also holds the
 * object that counts as the right answer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class Customer : MonoBehaviour
{
    [SerializeField]
    private string customerName;

    public string CustomerName
    {
        get
        {
            return customerName;
        }
    }

    [SerializeField]
    private LostAndFoundObject correctObject;

    [SerializeField]
    private QuestionAnswerObject defaultQuestion;

    [SerializeField]
    private Button defaultQuestionButton;

    [SerializeField]
    private QuestionAnswerButton[] questionAnswerButtons;

    [SerializeField]
    private QuestionAnswerObject[] questionAnswerObjects;

    [SerializeField]
    private Text answerText;

    [SerializeField]
    private float answerShowTime;

    [SerializeField]
    private VideoPlayer videoPlayer;

    [SerializeField]
    private Text remainingQuestions;

    /// <summary>
    /// Starts at 4, and the opening answer also counts against it, so the player gets three
    /// follow-up questions.
    /// </summary>
    private int remainingQuestionsCount;


    /// <summary>
    /// Each question asset is bound to the button with the same index, so questionAnswerButtons
    /// needs at least as many entries as questionAnswerObjects.
    /// </summary>
    private void Awake()
    {
        remainingQuestionsCount = 4;
        remainingQuestions.text = "Questions remaining: " + remainingQuestionsCount;
        remainingQuestions.gameObject.SetActive(false);
        answerText.gameObject.SetActive(false);
        videoPlayer.gameObject.SetActive(false);
        defaultQuestionButton.onClick.AddListener(PlayDefaultAnswerAndShowQuestions);
        defaultQuestionButton.gameObject.SetActive(false);
        for (int i = 0; i < questionAnswerObjects.Length; i++)
        {
            questionAnswerButtons[i].SetQuestionAndAnswer(questionAnswerObjects[i]);
            questionAnswerButtons[i].QuestionSelected += OnQuestionSelected;
        }
        HideQuestions();
    }

    public void ShowDefaultQuestion()
    {
        defaultQuestionButton.gameObject.SetActive(true);
        defaultQuestionButton.GetComponentInChildren<Text>().text = defaultQuestion.Question;
    }

    /// <summary>
    /// The opening answer plays through the video overload of ShowAnswer, which hides the question
    /// buttons during the clip and shows them again afterwards.
    /// </summary>
    private void PlayDefaultAnswerAndShowQuestions()
    {
        defaultQuestionButton.gameObject.SetActive(false);
        StartCoroutine(ShowAnswer(defaultQuestion.AnswerClip));
    }

    public void HideQuestions()
    {
        for (int i = 0; i < questionAnswerButtons.Length; i++)
        {
            questionAnswerButtons[i].gameObject.SetActive(false);
        }
    }

    private void OnQuestionSelected(QuestionAnswerObject questionAnswerObject)
    {
        StartCoroutine(ShowAnswer(questionAnswerObject.AnswerClip));
    }

    private IEnumerator ShowAnswer(string answer)
    {
        answerText.gameObject.SetActive(true);
        answerText.text = answer;
        for (int i = 0; i < questionAnswerObjects.Length; i++)
        {
            questionAnswerButtons[i].gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(answerShowTime);
        answerText.gameObject.SetActive(false);
        for (int i = 0; i < questionAnswerObjects.Length; i++)
        {
            questionAnswerButtons[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits for the clip's full length before hiding the player. Trace: after the opening answer
    /// the count is 3, and after three follow-ups it is 0, at which point the buttons are left
    /// hidden.
    /// </summary>
    private IEnumerator ShowAnswer(VideoClip answer)
    {
        remainingQuestions.gameObject.SetActive(true);
        remainingQuestionsCount--;
        remainingQuestions.text = "Questions remaining: " + remainingQuestionsCount;
        videoPlayer.clip = answer;
        videoPlayer.gameObject.SetActive(true);
        videoPlayer.Play();
        for (int i = 0; i < questionAnswerObjects.Length; i++)
        {
            questionAnswerButtons[i].gameObject.SetActive(false);
        }
        yield return new WaitForSeconds((float)answer.length);
        videoPlayer.gameObject.SetActive(false);
        if(remainingQuestionsCount > 0)
        {
            for (int i = 0; i < questionAnswerObjects.Length; i++)
            {
                questionAnswerButtons[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Compares against the serialized object, so a clone or a different instance with the same
    /// name is not considered equal.
    /// </summary>
    public bool IsCorrectItem(LostAndFoundObject item)
    {
        return correctObject.Equals(item);
    }

    public LostAndFoundObject GetCorrectItem()
    {
        return correctObject;
    }


}
