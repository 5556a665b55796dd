/*
 * Handles a button press for ItemBar. A button other than the one that spawned the carried item
 * cancels it by clearing ItemBar's selection and destroying the item. The same button forwards a
 * fresh cursor raycast to ItemBar.OnObjectClick.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public ItemBar itemBar;
    public GameObject holder;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnObjectClick()
    {
        holder =
UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
        if (holder != itemBar.check)
        {
            itemBar.selectedObject = null;
            itemBar.check = null;
            Debug.Log(itemBar.selectedItem + "SWITCH");
            Destroy(itemBar.selectedItem);
        } else
        {
            Debug.Log("SWITCHELSE");
            Vector2 mousePos =
        Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);
            itemBar.OnObjectClick(hit, mousePos);
        }

    }
}
