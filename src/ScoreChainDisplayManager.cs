/*
 * Each frame, shows the score chain once it exceeds 1 and blanks the text otherwise.
 */
using UnityEngine;

public class ScoreChainDisplayManager : MonoBehaviour
{
    public TextMesh textMesh;

    void LateUpdate()
    {
        if (GameManager.scoreChain > 1)
        {
            textMesh.text = GameManager.scoreChain.ToString();
        }
        else
        {
            textMesh.text = string.Empty;
        }
    }
}
