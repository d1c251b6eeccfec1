/*
 * Holds one question as an asset created from the editor menu: its text, a written answer and an
 * answer video clip, all exposed read-only.
 */
using UnityEngine;
using UnityEngine.Video;
[CreateAssetMenu(fileName = "QuestionAndAnswer", menuName = "Question and answer", order = 0)]
public class QuestionAnswerObject : ScriptableObject
{
    [SerializeField]
    private string question;

    [SerializeField]
    private string answer;

    [SerializeField]
    private VideoClip answerClip;

    public string Question
    {
        get
        {
            return question;
        }
    }

    public string Answer
    {
        get
        {
            return answer;
        }
    }

    public VideoClip AnswerClip
    {
        get
        {
            return answerClip;
        }
    }
}
