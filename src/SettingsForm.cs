using Common;

namespace DrariRa
{
    /// <summary>The inventory item types that the Count station counts, each in one size.</summary>
    public class SettingsForm : EditForm<InventoryItemType>
    {
        public SettingsForm(OperatorLogin operatorLogin)
            : base(operatorLogin, "Settings", TextColumn("ItemType"),
                ListColumn<InventoryItemTypeSize>("InventoryItemTypeSizeId", "Size", "Size"))
        {
        }
    }
}
