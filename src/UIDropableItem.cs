/*
 * Drags an item icon across the macro map. Each frame it follows the input position, finds the
 * nearest free unlocked tile, and tints that tile by whether its area can afford the item. When
 * the input is released, it spawns a Macro_Item MacroDropableItem carrying the same ItemInfos and
 * hovered tile, destroys itself, and tells LevelCreation and LevelCreation_Menu that dragging
 * ended.
 */
using UnityEngine;

public class UIDropableItem : MonoBehaviour {

    public static float[] Angles = { 30, 90, 150, 210, 270, -30 };

    public ItemInfos ItemInfos = null;
    /// <summary>
    /// This 60-pixel upward screen offset is applied to the input position for both tile picking
    /// and icon placement.
    /// </summary>
    public readonly Vector2 Offset = new Vector2(0, 60);

    private void Awake() {
        m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        
        // Scale comes from ItemInfos.OnMapScale, so ItemInfos must already be set when Awake runs.
        transform.localScale = ItemInfos.OnMapScale * Vector3.one;
    }

    private void Update() {
        UpdateCurrentTile();

        if (!InputsManager.Instance.InputScreen0.IsDown) {
            EndDragging();
        }
    }

    private void UpdateCurrentTile() {
        TileMacro newTile = null;
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset);
        TileMacro tileNotLocked = null;
        float dist = float.MaxValue;
        Vector3 posB = new Vector3(ray.origin.x, ray.origin.y, 0);
        foreach (AreaBehavior area in MacroLevelCommon.Instance.Areas) {
            foreach (TileMacro tile in area.Tiles) {
                // Locked tiles and tiles that already hold an item are never candidates.
                if (tile.Locked) {
                    continue;
                }
                if (tile.GetTileItem() != null) {
                    continue;
                }
                Vector3 posA = new Vector3(tile.transform.position.x, tile.transform.position.y, 0);
                // Distances are squared and use x and y only.
                float newDist = (posA - posB).sqrMagnitude;
                if (newDist < dist) {
                    tileNotLocked = tile;
                    dist = newDist;
                }
            }
        }

        // A tile counts as hovered only within a squared distance of 0.25, that is, 0.5 world
        // units.
        if (dist < 0.25f) {
            newTile = tileNotLocked;
        }

        SetPosition();

        // When the hovered tile changes, the old area's cost is recomputed and the new area's is
        // updated with the item's cost. The new tile is then tinted half-transparent in the player
        // color if that cost is valid, or red otherwise, and the old tile fades back to its
        // default color.
        if (m_tile != newTile) {
            if (m_tile != null) {
                m_tile.GetArea().UpdateCost();
            }

            if (newTile != null) {
                newTile.GetArea().UpdateCost(ItemInfos.GetCost());
            }

            if (newTile != null) {
                AreaBehavior area = newTile.GetArea();
                if (area.IsCostValid()) {
                    TweenColor.Begin(newTile.gameObject, 0.5f, new Color(GameTools.Player.Color.r, GameTools.Player.Color.g, GameTools.Player.Color.b, 0.5f));
                }
                else {
                    TweenColor.Begin(newTile.gameObject, 0.5f, new Color(1, 0, 0, 0.5f));
                }
            }

            if (m_tile != null) {
                TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            }
        }

        m_tile = newTile;
    }

    public void SetPosition() {
        Ray ray = m_cameraUI.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset);
        // The icon is placed where the UI camera ray meets the z = 0 plane; if the ray misses, the
        // icon stays where it was.
        Plane p = new Plane(new Vector3(0, 0, 1), 0);
        float distance;
        if (p.Raycast(ray, out distance)) {
            transform.position = ray.origin + distance * ray.direction;
        }
    }

    public void StartDragging() {
        GameObject itemPanel = GameObject.Find("ItemPanel");
        GenericTool.SetParentNGUI(gameObject, itemPanel);
        UISprite spr = GetComponentInChildren<UISprite>();
        spr.depth = 100;
        SetPosition();
    }

    private void EndDragging() {
        GameObject o = Instantiate(Resources.Load("Macro3/Macro_Item"), Vector3.zero, Quaternion.identity) as GameObject;
        UISprite spr = o.GetComponentInChildren<UISprite>();
        spr.spriteName = ItemInfos.TextureName;
        // The spawned map item's sprite is sized from the atlas inner rectangle. It receives
        // m_tile, which is null when no tile was hovered at release.
        spr.width = (int)spr.GetAtlasSprite().inner.width;
        spr.height = (int)spr.GetAtlasSprite().inner.height;
        o.GetComponent<MacroDropableItem>().ItemInfos = ItemInfos;
        o.GetComponent<MacroDropableItem>().SetPosition(Offset);
        o.GetComponent<MacroDropableItem>().SetDrag(m_tile);

        Destroy(gameObject);

        if (m_tile != null) {
            TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
        }

        LevelCreation.Instance.EndDragging();
        LevelCreation_Menu.Instance.OnEndDragItem();

        MenusManager.Instance.IsUsed = false;
    }

    private TileMacro m_tile;
    private Camera m_cameraUI;
}
