/*
 * Forwards to the Puzzle on its parent's first child, and resets every child's Expression to
 * sedih, so each child needs an Expression.
 */
using UnityEngine;

public class ExpressionManager : MonoBehaviour
{
    public void ActivateNameAndOption()
    {
        transform.parent.GetChild(0).GetComponent<Puzzle>().ShowAnimalAndOption();
    }

    public void ResetExpression()
    {
        for (int i = 0;
            i <
            transform.childCount;
            i++)
        {
            transform.GetChild(i).GetComponent<Expression>().AturSenang(false);
        }
    }
}
