/// <summary>
/// One question of QuestionList.json. RightAnswer names the right answer's button, "A" to "D".
/// </summary>
public class QuestionListBean
{
    public int id;
    public string QuestionDesc;
    public string Answer_A;
    public string Answer_B;
    public string Answer_C;
    public string Answer_D;
    public string RightAnswer;
}
