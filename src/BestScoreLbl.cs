/*
 * Shows the best score on each enable; GetMaxScore also saves the last score when it beats the
 * stored one.
 */
using UnityEngine;

public class BestScoreLbl :MonoBehaviour 
{    
    private UILabel _label;

    protected void OnEnable()
    {
        if (!_label)
        {
            _label = GetComponent<UILabel>();
        }
        _label.text = "best score " + ScoreManager.instance.GetMaxScore();
    }
}
