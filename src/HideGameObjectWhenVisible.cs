/*
 * Hides the target while this component is enabled and shows it again when this component is
 * disabled.
 */
using UnityEngine;

public class HideGameObjectWhenVisible : MonoBehaviour {

    public GameObject target;


    private void OnEnable()
    {
        target.SetActive(false);
    }

    private void OnDisable()
    {
        target.SetActive(true);
    }
}
