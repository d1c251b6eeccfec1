/*
 * Displays one question's text on a button and raises QuestionSelected with that question's asset
 * when the button is clicked. SetQuestionAndAnswer must run first, or the event carries null.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionAnswerButton : MonoBehaviour
{
    [SerializeField]
    private Text buttonText;

    [SerializeField]
    private Button button;

    private QuestionAnswerObject currentQuestionAnswer;

    public event Action<QuestionAnswerObject> QuestionSelected;
    
    private void Awake()
    {
        button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        QuestionSelected?.Invoke(currentQuestionAnswer);
    }

    public void SetQuestionAndAnswer(QuestionAnswerObject questionAnswerObject)
    {
        currentQuestionAnswer = questionAnswerObject;
        buttonText.text = questionAnswerObject.Question;
    }
}
