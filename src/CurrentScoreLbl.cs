/*
 * Writes the first callback argument as the label text, finding the label on first use.
 */
using UnityEngine;


public class CurrentScoreLbl : MonoBehaviour
{
    private UILabel _label;

    public void ScoreUpdated(params object[] args)
    {
        if (!_label)
        {
            _label = GetComponent<UILabel>();
        }

        _label.text = args[0].ToString();
    }
}
