/*
 * Component for one macro map tile, which can start locked under a lock icon. In the
 * ChooseExtension state, pressing a locked tile enlarges its lock, stops the other locks pulsing
 * and spawns validate and cancel buttons. A static flag ignores further presses until one of those
 * buttons runs. Validate raises "TileMacro_Clicked" and plays the unlock sound; Cancel restores
 * the lock's tween and depth and restarts the other pulses. The remaining methods read the tile's
 * TileItem children, and tiles sort by Index.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TileMacro : MonoBehaviour, IComparable<TileMacro>
{

    public static readonly Color DefaultColor = Color.white;

    public int Index;
    public bool Locked;
    public PillagingPieceMacro PillagingPiece;


    TweenScale m_oldTweener;

    GameObject m_lockGo;
    int m_lastDepth;

    /// <summary>
    /// Shared by all tiles, so only one unlock confirmation is open at a time. OnPress sets it;
    /// Validate or Cancel clears it.
    /// </summary>
    static bool s_waitingValidation = false;

    void Start()
    {
        // Only locked tiles create a lock icon under the area's LocksParent, faded in from alpha 0
        // over one second. The tile's own sprite stays hidden until Unlock.
        if(Locked)
        {
            AreaBehavior areaComponent = GetArea();
            GameObject lockParent = areaComponent.LocksParent;
            m_lockGo = GameObjectExtension.Instantiate("Macro3/Lock", transform.position, Quaternion.identity);
            m_lockGo.SetParentNGUI(lockParent);
            m_lockGo.GetComponent<UISprite>().alpha = 0f;
            TweenAlpha.Begin(m_lockGo.gameObject, 1.0f, 1.0f);

            GetComponent<UISprite>().enabled = false;
        }
    }

    void OnPress(bool isPressed)
    {
        if (LevelCreation.Instance == null || LevelCreation.Instance.State == LevelCreation.LevelCreationState.Animation)
            return;

        if (LevelCreation.Instance.State != LevelCreation.LevelCreationState.ChooseExtension)
            return;

        // A tile that created no lock in Start ignores presses.
        if(m_lockGo == null)
        {
            return;
        }

        if(s_waitingValidation)
        {
            return;
        }

        if (isPressed)
        {
            // The lock's own TweenScale is saved and disabled so Cancel can turn it back on. Its
            // depth is saved before it is raised to 100 so the lock draws above the others.
            m_oldTweener = m_lockGo.GetComponent<TweenScale>();
            m_oldTweener.enabled = false;
            TweenScale.BeginCreate(m_lockGo, 0.25f, new Vector3(2.0f, 2.0f, 2.0f));
            m_lastDepth = m_lockGo.GetComponent<UISprite>().depth;
            m_lockGo.GetComponent<UISprite>().depth = 100;

            foreach(var area in MacroLevelCommon.Instance.Areas)
            {
                for(int i = 0 ; i < area.LocksParent.transform.childCount ; ++i)
                {
                    GameObject go = area.LocksParent.transform.GetChild(i).gameObject;
                    if(go == m_lockGo)
                    {
                        continue;
                    }

                    Lock lockComponent = go.GetComponent<Lock>();
                    lockComponent.StopPulse();
                }
            }

            GameObject validateButton = GameObjectExtension.Instantiate("Macro3/ButtonValidate", m_lockGo.transform.position, Quaternion.identity);
            // Both buttons go under the lock's grandparent, 110 units above it: validate 110 to
            // the left, cancel 110 to the right. Both start at zero scale.
            validateButton.SetParentNGUI(m_lockGo.transform.parent.parent.gameObject);
            validateButton.transform.localPosition += new Vector3(-110.0f, 110.0f, 0.0f);
            validateButton.transform.localScale = Vector3.zero;
            validateButton.GetComponent<ButtonValidate>().Validate = Validate;

            GameObject cancelButton = GameObjectExtension.Instantiate("Macro3/ButtonCancel", m_lockGo.transform.position, Quaternion.identity);
            cancelButton.SetParentNGUI(m_lockGo.transform.parent.parent.gameObject);
            cancelButton.transform.localScale = Vector3.zero;
            cancelButton.transform.localPosition += new Vector3(110.0f, 110.0f, 0.0f);
            cancelButton.GetComponent<ButtonCancel>().Action = Cancel;

            ButtonValidate buttonValidate = validateButton.GetComponent<ButtonValidate>();
            buttonValidate.CancelButton = cancelButton;
            ButtonCancel buttonCancel = cancelButton.GetComponent<ButtonCancel>();
            buttonCancel.ValidateButton = validateButton;

            s_waitingValidation = true;
        }
    }

    void Validate()
    {
        // The lock shrinks to 1.2 scale and returns to its saved depth. Locked is not changed
        // here; the event receives this tile.
        TweenScale.Begin(m_lockGo, 0.5f, new Vector3(1.2f, 1.2f, 1.0f));
        TweenDepth.Begin(m_lockGo, 0.5f, m_lastDepth);
        EventsManager.Instance.PlayEvent("TileMacro_Clicked", this);

        AudioController.Play("Gui_Slot_Unlock");

        s_waitingValidation = false;
    }

    void Cancel()
    {
        // Uses the tweener and depth saved by the press that opened this confirmation.
        m_oldTweener.enabled = true;
        TweenDepth.Begin(m_lockGo, 0.5f, m_lastDepth);

        foreach (var area in MacroLevelCommon.Instance.Areas)
        {
            for (int i = 0; i < area.LocksParent.transform.childCount; ++i)
            {
                GameObject go = area.LocksParent.transform.GetChild(i).gameObject;
                if (go == m_lockGo)
                {
                    continue;
                }

                Lock lockComponent = go.GetComponent<Lock>();
                lockComponent.StartPulse();
            }
        }

        s_waitingValidation = false;
    }

    /// <summary>
    /// Expects the AreaBehavior on the tile's grandparent. If it is missing, an error is logged and
    /// null is returned.
    /// </summary>
    public AreaBehavior GetArea()
    {
        Transform parent = this.transform.parent;
        Transform zoneTransform = parent.parent;
        AreaBehavior areaComponent = zoneTransform.GetComponent<AreaBehavior>();
        if (areaComponent == null)
        {
            Logger.LogError("!! can't find area : " + zoneTransform.name);
        }

        return areaComponent;
    }

    /// <summary>
    /// Adds Index to the area's UnlockedTiles and shows the sprite that Start hid.
    /// </summary>
    public void Unlock()
    {
        Locked = false;
        Destroy(m_lockGo);

        AreaBehavior areaBehavior = GetArea();
        areaBehavior.UnlockedTiles.Add(Index);


        GetComponent<UISprite>().enabled = true;
    }

    /// <summary>
    /// Returns true on an empty tile. Otherwise it returns false if another child item has the same
    /// ItemInfos.Type as itemA; itemA's own object is skipped, so rechecking an item already on the
    /// tile passes.
    /// </summary>
    public bool CanAddItem(TileItem itemA)
    {
        GameObject topItem = GetTileItem();
        if(topItem == null)
        {
            return true;
        }

        for(int i = 0 ; i < this.transform.childCount ; i++)
        {
            TileItem itemB = this.transform.GetChild(i).GetComponent<TileItem>();
            if (itemB != null && itemB.ItemInfos.Type == itemA.ItemInfos.Type && itemB.gameObject != itemA.gameObject)
                return false;
        }

        return true;
    }

    public List<TileItem> GetItems()
    {
        List<TileItem> items = new List<TileItem>();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            TileItem item = this.transform.GetChild(i).GetComponent<TileItem>();
            if (item != null)
            {
                items.Add(item);
            }
        }
        return items;
    }

    /// <summary>
    /// Gives the first child with a TileItem, or null; GetItem does the same but returns the
    /// component.
    /// </summary>
    public GameObject GetTileItem()
    {
        for(int i = 0; i < this.transform.childCount; i++)
        {
            if(this.transform.GetChild(i).GetComponent<TileItem>() != null)
            {
                return this.transform.GetChild(i).gameObject;
            }
        }

        return null;
    }

    public TileItem GetItem()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            TileItem item = this.transform.GetChild(i).GetComponent<TileItem>();
            if (item != null)
            {
                return item;
            }
        }

        return null;
    }
    /// <summary>
    /// Matches on ItemInfos.TextureName, not Type, and returns item's own object if it is a child.
    /// </summary>
    public GameObject GetSameItem(TileItem item)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            TileItem other = this.transform.GetChild(i).GetComponent<TileItem>();
            if (other != null && other.ItemInfos.TextureName == item.ItemInfos.TextureName)
            {
                return other.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Sorts tiles by Index in ascending order.
    /// </summary>
    public int CompareTo(TileMacro other)
    {
        return Index.CompareTo(other.Index);
    }
}
