using UnityEngine;

// defines what the item text is about when clicked in item panel
public class ItemHelper : MonoBehaviour {
    /// <summary>
    /// Slot index passed to the shared inventory when this entry is clicked.
    /// </summary>
    public int number;

    public void ClickItem() {
        // Inventory.Instance must exist before any click, or this throws.
        Inventory.Instance.ClickItem(number);
    }
}
