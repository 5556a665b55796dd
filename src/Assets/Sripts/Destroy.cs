using UnityEngine;

public class Destroy : MonoBehaviour
{
    public GameObject selectedItem;
    public ToolBar toolBar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Destroys the toolbar's selected item, not this object's selectedItem, then clears the
    /// toolbar's clicked flag.
    /// </summary>
    public void OnObjectClick()
    {
        Destroy(toolBar.selectedItem);
        toolBar.clicked = false;
    }
}
