using UnityEngine;

/// <summary>
/// Lets a placed empty bowl be picked up again through the toolbar.
/// </summary>
public class MoveUnfilled : MonoBehaviour
{
    public ToolBar toolBar;
    public int id;
    // Start is called before the first frame update
    void Start()
    {
        // A GameObject named "Toolbar" holding a ToolBar must exist when Start runs.
        toolBar = GameObject.Find("Toolbar").GetComponent<ToolBar>();
    }

    // LateUpdate is called once per frame, after the toolbar's Update has handled the same click
    void LateUpdate()
    {
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        if(hit.collider != null && hit.collider.gameObject == this.gameObject)
        {
            if (Input.GetMouseButtonDown(0))
            {
                MovingItem();
            }
        }
    }


    void MovingItem()
    {
        // The bowl is taken only when the toolbar holds nothing and is not mid-placement.
        if(toolBar.selectedItem == null && !toolBar.clicked)
        {
             toolBar.selectedItem = this.gameObject;
             toolBar.clicked = true;
             toolBar.itemId = id;
             // The collider is turned off so raycasts see what lies below, and this script is
             // turned off so it cannot re-pick itself. PlaceItem turns both back on.
             toolBar.selectedItem.GetComponent<BoxCollider2D>().enabled = false;
            this.enabled = false;
        }

    }
}
