using UnityEngine;
using System.Collections.Generic;

/*
 * Description :
 * class to displays on 3d models body parts, selectors of different categories of clothes in a shop
 * Allow to select a category and send it to QuiverManager when clicked by the user.
 */
public class QuiverPartSelector : MonoBehaviour
{   
    public Vector3      m_Scale;
    public Transform    m_Target;
    public Camera       m_CameraSeeingSelector;
    private Vector3     tmp;
    
    public string       ProductTypeToFill;
    public List<string> ProductSubTypeToFill;
    public string       ProductCategoryName;
    
    void Update()
    {    
        if (m_Target != null)
        {
            // On récupère la position du target dans le viewport
            tmp = Camera.main.WorldToScreenPoint(this.m_Target.transform.position);
            // Position du selecteur basée sur la caméra où il est rendu
            tmp = m_CameraSeeingSelector.ScreenToWorldPoint(tmp);
            // On applique aux mesh du selecteur
            tmp.z = 0;
            this.transform.position = tmp;
        }
    }
    
    void OnClick()
    {
        SoundManager.Instance.Play (SoundManager.Instance.SimpleButtonDefaultSound);
        Debug.Log("PART SELECTOR CLICK DETECTED with type : " + ProductTypeToFill + " and subtype : " + ProductSubTypeToFill);
        // An empty subtype list opens the whole type with no category name or filter.
        if(ProductSubTypeToFill.Count == 0)
            QuiverManager.Instance.FillStoreWithProductsFromType(ProductTypeToFill);
        else
            QuiverManager.Instance.FillStoreWithProductsFromType(ProductTypeToFill, ProductCategoryName, ProductSubTypeToFill);
    }

    void OnDrag (Vector2 delta) 
    {
        // Drags on the selector turn the rider just as drags on the rider do.
        RiderInteractionManager.Instance.DelegateDrag (delta);
    }
}
