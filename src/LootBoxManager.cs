/*
 * Holds five loot-box slot entries in a list indexed by LOOT_BOX_ID, reached through the static
 * instance set in Awake. A box is stored by finding a NONE-type entry with GetNextEmptySlot and
 * replacing it with AddNewLootBox. Update lowers the unlock time of each LOCKED entry once per
 * second. UnlockLootBox marks an entry UNLOCKED and raises a static event that the slot components
 * filter by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LootBoxManager : MonoBehaviour
{
    public enum LOOT_BOX_TYPE
    {
        LOOT_BOX_BRONZE,
        LOOT_BOX_SILVER,
        LOOT_BOX_GOLD,
        NONE
    }

    public enum LOOT_BOX_ID
    {
        LOOT_BOX_1,
        LOOT_BOX_2,
        LOOT_BOX_3,
        LOOT_BOX_4,
        LOOT_BOX_5,
        NONE
    }

    public enum LOOT_BOX_STATE
    {
        ASSIGNED,
        LOCKED,
        UNLOCKED,
        CLAIMED,
        NONE
    }

    public class LootBoxInfo
    {
        public LootBoxInfo(LOOT_BOX_TYPE type, int unlockTime, int cost)
        {
            lootBoxType = type;
            unlockTimeInSeconds = unlockTime;
            costInKeys = cost;
            // New entries start LOCKED, so their countdown begins as soon as they are stored in
            // the list.
            lootBoxState = LOOT_BOX_STATE.LOCKED;
        }
        public LOOT_BOX_TYPE lootBoxType;
        public int unlockTimeInSeconds;
        public int costInKeys;
        public LOOT_BOX_STATE lootBoxState;
    }
    
    public static LootBoxManager instance = null;

	float elapsedTime;

    [HideInInspector]
    public List<LootBoxInfo> lootBoxes = new List<LootBoxInfo>();

    public LootBoxManager.LOOT_BOX_ID lootBoxAboutToUnlock = LOOT_BOX_ID.NONE;

    public static event EventHandler UnlockLootBoxNow;

    void Awake()
    {
        instance = this;
        LootBoxInfo info = new LootBoxInfo(LOOT_BOX_TYPE.NONE, 0, 0);
        lootBoxes.Add(info);
        lootBoxes.Add(info);
        lootBoxes.Add(info);
        lootBoxes.Add(info);
        lootBoxes.Add(info);
    }

    public int GetNextEmptySlot()
    {
        for (int i = 0; i < lootBoxes.Count; i++)
        {
            if (lootBoxes[i].lootBoxType == LOOT_BOX_TYPE.NONE)
                return i;
        }
        // -1 means every entry holds a box; AddNewLootBox does not check its index, so callers
        // must test for -1 first.
        return -1;
    }

    public void AddNewLootBox(LootBoxInfo info, int index)
    {
        lootBoxes[index] = info;
    }

    void Update()
    {
        elapsedTime += Time.deltaTime;
        // Accumulating frame time makes the countdown step once per second at any frame rate; e.g.
        // at 60 frames per second, about 60 frames pass between decrements.
        if (elapsedTime >= 1)
        {
            for (int i = 0; i < lootBoxes.Count; i++)
            {
                if (lootBoxes[i].lootBoxState == LOOT_BOX_STATE.LOCKED)
                    lootBoxes[i].unlockTimeInSeconds--;
            }
            elapsedTime = 0;
        }

    }

    //REWARD PART
    public void UnlockLootBox(LOOT_BOX_ID lootBoxId)
    {
        lootBoxes[(int)lootBoxId].lootBoxState = LOOT_BOX_STATE.UNLOCKED;
        // Raising is skipped when no slot is subscribed, and the id travels as the sender object.
        if (UnlockLootBoxNow != null)
            UnlockLootBoxNow(lootBoxId, null);
    }

    public void UnlockLootBoxAfterVideoWatched()
    {
        UnlockLootBox(lootBoxAboutToUnlock);
    }
}
