/// <summary>
/// Inventory record holding an item's id, type, attack, defense, owned count, image name and
/// instance id. Both constructors copy these seven values field by field from an mIsoObjectExt or
/// from another mInventoryItem. ToMisoObjectExt goes back the other way: it rebuilds a full object
/// from the game data catalog and puts only the owned count and instance id on top.
/// </summary>
public class mInventoryItem
{
	private int itemID;

	private int attack;

	private int defense;

	private int ownedCount;

	private string guiImage;

	private int itemType;

	private string instanceId;

	public mInventoryItem(mIsoObjectExt item)
	{
		this.itemID = item.ItemID;
		this.itemType = item.ItemType;
		this.attack = item.Attack;
		this.defense = item.Defense;
		this.ownedCount = item.OwnedCount;
		this.guiImage = item.GuiImage;
		this.instanceId = item.InstanceId;
	}

	/// <summary>
	/// Copy constructor: all members are ints or strings, so the copy shares no mutable state with
	/// the source.
	/// </summary>
	public mInventoryItem(mInventoryItem item)
	{
		this.itemID = item.ItemID;
		this.itemType = item.ItemType;
		this.attack = item.Attack;
		this.defense = item.Defense;
		this.ownedCount = item.OwnedCount;
		this.guiImage = item.GuiImage;
		this.instanceId = item.InstanceId;
	}

	/// <summary>
	/// Chooses a catalog by type code: 6 uses WeaponItems, 7 uses ArmorItems and 20 uses
	/// VehicleItems. It looks up ItemID as a string and clones the match. For example, type 7 with
	/// id 12 clones entry "12" of ArmorItems. Any other type keeps the freshly made empty object.
	/// </summary>
	public mIsoObjectExt ToMisoObjectExt()
	{
		mIsoObjectExt mIsoObjectExt = new mIsoObjectExt();
		if (this.ItemType == 6)
		{
			mIsoObjectExt = mIsoObjectExt.Clone((mIsoObjectExt)GenericHelper.GetObject(this.ItemID.ToString(), Singleton<cData>.Instance.GameData.WeaponItems));
		}
		else if (this.ItemType == 7)
		{
			mIsoObjectExt = mIsoObjectExt.Clone((mIsoObjectExt)GenericHelper.GetObject(this.ItemID.ToString(), Singleton<cData>.Instance.GameData.ArmorItems));
		}
		else if (this.ItemType == 20)
		{
			mIsoObjectExt = mIsoObjectExt.Clone((mIsoObjectExt)GenericHelper.GetObject(this.ItemID.ToString(), Singleton<cData>.Instance.GameData.VehicleItems));
		}
		// Only the count and instance id come from this record. Attack, defense and image come
		// from the cloned catalog entry, not from the fields here.
		mIsoObjectExt.OwnedCount = this.OwnedCount;
		mIsoObjectExt.InstanceId = this.InstanceId;
		return mIsoObjectExt;
	}

	public int ItemID
	{
		get
		{
			return this.itemID;
		}
		set
		{
			this.itemID = value;
		}
	}

	public int Attack
	{
		get
		{
			return this.attack;
		}
		set
		{
			this.attack = value;
		}
	}

	public int ItemType
	{
		get
		{
			return this.itemType;
		}
		set
		{
			this.itemType = value;
		}
	}

	public int Defense
	{
		get
		{
			return this.defense;
		}
		set
		{
			this.defense = value;
		}
	}

	public int OwnedCount
	{
		get
		{
			return this.ownedCount;
		}
		set
		{
			this.ownedCount = value;
		}
	}

	public string GuiImage
	{
		get
		{
			return this.guiImage;
		}
		set
		{
			this.guiImage = value;
		}
	}

	public string InstanceId
	{
		get
		{
			return this.instanceId;
		}
		set
		{
			this.instanceId = value;
		}
	}
}
