/*
 * Writes the score of the game manager's last spot result into the label on this object, once at
 * Start.
 */
using UnityEngine;

public class GameOverScoreDisplay : MonoBehaviour
{
    private UILabel m_Text;
    
    void Awake()
    {
        m_Text = transform.GetComponent<UILabel>();
        if (m_Text == null)
        {
            Debug.LogError("Can't get Label component");
        }
    }

	void Start ()
    {
        m_Text.text = Singleton<GameManager>.Instance.LastSpotResult.Score.ToString();
        m_Text.MarkAsChanged();
    }
}
