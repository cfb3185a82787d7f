/*
 * Keeps one inventory tab in a fixed array of reusable entries, of which the first totalItems are
 * live. AddItem merges into an existing entry or appends a new one, clamping the count to the
 * catalog's max for that item. UseItem decrements an entry and compacts the list once the count
 * runs out. Write and Read save the count followed by name and count pairs.
 */
using System.IO;
using System.Text;

namespace IxdaRo.player.inventory
{
	public class InvTab
	{
		public InvEntry[] items;
		public int totalItems;
		public int scroll;
		public int cursor;
		public int hCursor;
		public StringBuilder emptyString;
		public InvTab(string emptyString)
		{
			// Thirty entries are allocated once and reused. Removing items and Reset only change
			// totalItems, so old data beyond it stays in place.
			this.items = new InvEntry[30];
			for(int i=0; i<this.items.Length; i++) this.items[i] = new InvEntry();
			this.emptyString = new StringBuilder(emptyString);
			totalItems = 0;
		}
		internal void Reset()
		{
			totalItems = 0;
			scroll = 0;
		}
		internal void AddItem(InvCatalog.InvItemName name, int count)
		{
			for (int i = 0; i < totalItems; i++) {
				/* Item already in inventory */
				if (items[i].name == name) {
					items[i].count += count;
					// Stacks are capped at the catalog max. For example, holding 3, adding 5 with
					// a max of 5 leaves 5.
					if (items[i].count > Game1.invCatalog.catalog[(int)name].max) {
						items[i].count = Game1.invCatalog.catalog[(int)name].max;
					}
					return;
				}
			}
			items[totalItems].name = name;
			items[totalItems].count = count;
			if (items[totalItems].count > Game1.invCatalog.catalog[(int)name].max) {
				items[totalItems].count = Game1.invCatalog.catalog[(int)name].max;
			}
			totalItems++;
		}
		internal bool UseItem(InvCatalog.InvItemName name)
		{
			for (int i=0; i < totalItems; i++)
			{
				/* Item already in inventory */
				if (items[i].name == name) {
					items[i].count--;
					if (items[i].count <= 0) {
						// Shifting each later entry down one slot keeps the live entries
						// contiguous at the front, in their original order.
						for (int j = i; j < totalItems - 1; j++) {
							items[j].name = items[j + 1].name;
							items[j].count = items[j + 1].count;
						}
						totalItems--;
						return true;
					}
				}
			}
			return false;
		}
		public void Write(BinaryWriter writer)
		{
			writer.Write(totalItems);
			for(int i=0; i < totalItems; i++)
			{
				// Items are saved by catalog friendly name rather than enum value, and Read maps
				// them back through GetNameFromName.
				writer.Write(Game1.invCatalog.catalog[(int)items[i].name].friendlyName);
				writer.Write(items[i].count);
			}
		}
		public void Read(BinaryReader reader)
		{
			totalItems = reader.ReadInt32();
			for(int i=0; i < totalItems; i++)
			{
				items[i].name = Game1.invCatalog.GetNameFromName(reader.ReadString());
				items[i].count = reader.ReadInt32();
			}
		}
		internal bool HasItem(InvCatalog.InvItemName invItemName)
		{
			for (int i = 0; i < totalItems; i++) {
				/* Item already in inventory */
				if (items[i].name == invItemName) {
					return true;
				}
			}
			return false;
		}
	}
}
