/*
 * A level-picker arrow for the level menu. Each instance acts as a next or previous button, and
 * all of them step one shared static index. The preview image comes from the texture array of the
 * map saved under the "scene" preference, and a start or lock image is shown from saved per-level
 * unlock flags. Touches are read in Update on Android and iPhone, mouse callbacks serve other
 * platforms, and both paths end in buttonAction. Other scripts read cur_level, so Start resets it
 * and lvlno to zero to reopen the menu at the first level.
 */
using System;
using UnityEngine;

/// <summary>
/// Each level gallery button instance picks one of these roles in the inspector.
/// </summary>
public enum LEVEL_GALLARY
{
    LEVEL_NEXT,
    LEVEL_PREV
}

[Serializable]
public class GallaryLevel : MonoBehaviour
{
    /// <summary>
    /// Chosen per instance in the inspector; buttonAction branches on it.
    /// </summary>
    public LEVEL_GALLARY levelgallary = LEVEL_GALLARY.LEVEL_NEXT;
    public GUITexture level_gallery;
    public Texture2D[] level_tex;
    public Texture2D[] level_tex1;
    public Texture2D[] level_tex2d;
    public GUITexture level_texture;
    public GUITexture lock_texture;
    public GUITexture buy_texture;
    public GUITexture start_texture;
    public GUIText coins;
    public AudioClip Sound;

    [NonSerialized]
    public static int cur_level;

    [NonSerialized]
    public static int total_coins;

    [NonSerialized]
    public static int lvlno = 0;

    public virtual void Start()
    {
        // Marks level 0 of both maps unlocked each time the menu opens, so the first level of
        // either map can be started.
        PlayerPrefs.SetInt("level1_0", 1);
        PlayerPrefs.SetInt("level2_0", 1);
        lvlno = 0;
        // Needs an object named MainMusic in the scene, since Find returns null otherwise and
        // SendMessage would then throw.
        if (MenuMusic.is_Music_On)
            GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");
        else
            GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");
        // "scene" holds the map index saved by the map gallery, and "scene_N" is that map's unlock
        // flag. Map 0 previews from level_tex and map 1 from level_tex1; any other map leaves the
        // texture unchanged.
        if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
            level_gallery.texture = level_tex[0];
        if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
            level_gallery.texture = level_tex1[0];
        Debug.Log("Scene 1");
        cur_level = 0;
        // Writing level_0 just before reading it means the check below passes, so buy and lock
        // start hidden.
        PlayerPrefs.SetInt("level_0", 1);
        if (PlayerPrefs.GetInt("level_" + cur_level) == 1)
        {
            buy_texture.gameObject.active = false;
            lock_texture.gameObject.active = false;
        }
    }
    public virtual void Update()
    {
        // Escape is the Android back key.
        if (Application.platform == RuntimePlatform.Android &&
        Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("MenuScene");
        }
        // Read again every frame so the label follows coin changes made by other screens.
        total_coins = PlayerPrefs.GetInt("coins");
        coins.text = string.Empty + total_coins;
        foreach (Touch touch in Input.touches)
        {
            // level_tex2d[1] is the pressed look and [0] the normal one, so the array needs at
            // least two entries.
            if (touch.phase == TouchPhase.Began && level_texture.HitTest(touch.position))
            {
                if (MenuSound.is_Sound_On)
                    GetComponent<AudioSource>().PlayOneShot(Sound);
                level_texture.texture = level_tex2d[1];
            }
            // Any touch that ends resets the look, but only a release inside the button acts, so
            // dragging off cancels the press.
            if (touch.phase == TouchPhase.Ended)
            {
                level_texture.texture = level_tex2d[0];
                if (level_texture.HitTest(touch.position))
                    buttonAction();
            }
        }
    }
    public virtual void OnMouseEnter()
    {
        // Skipped on mobile, where the touch loop in Update already handles the button.
        if (!IsMobile())
        {
            if (MenuSound.is_Sound_On)
                GetComponent<AudioSource>().PlayOneShot(Sound);
            level_texture.texture = level_tex2d[1];
        }
    }
    public virtual void OnMouseExit()
    {
        if (!IsMobile())
            level_texture.texture = level_tex2d[0];
    }
    public virtual void OnMouseUp()
    {
        if (!IsMobile())
            buttonAction();
    }
    /// <summary>
    /// Moves cur_level one step, refreshes the preview, then shows start or lock from the level1_
    /// (map 0) or level2_ (map 1) flag. lvlno follows only unlocked steps and is stored as
    /// "lvl1_"+lvlno or "lvl2_"+lvlno. For example, going back from 2 to 1 with level1_1 set turns
    /// lvlno 2 into 1 and writes lvl1_1 = 1.
    /// </summary>
    public virtual void buttonAction()
    {
        if (levelgallary != LEVEL_GALLARY.LEVEL_NEXT)
        {
            if (levelgallary == LEVEL_GALLARY.LEVEL_PREV)
            {
                // Stops at the first level; a press at 0 changes nothing.
                if (cur_level > 0)
                {
                    cur_level--;
                    if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                        level_gallery.texture = level_tex[cur_level];
                    if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                        level_gallery.texture = level_tex1[cur_level];
                    if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                        if (PlayerPrefs.GetInt("level1_" + cur_level) == 1)
                        {
                            // lvlno is kept at 0 or above.
                            if (lvlno > 0)
                                lvlno--;
                            PlayerPrefs.SetInt("lvl1_" + lvlno, lvlno);
                            Debug.Log("lvl1_" + lvlno);
                            start_texture.gameObject.active = true;
                            lock_texture.gameObject.active = false;
                        }
                        else
                        {
                            start_texture.gameObject.active = false;
                            lock_texture.gameObject.active = true;
                        }
                    else if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                        if (PlayerPrefs.GetInt("level2_" + cur_level) == 1)
                        {
                            if (lvlno > 0)
                                lvlno--;
                            PlayerPrefs.SetInt("lvl2_" + lvlno, lvlno);
                            Debug.Log("lvl2_" + lvlno);
                            start_texture.gameObject.active = true;
                            lock_texture.gameObject.active = false;
                        }
                        else
                        {
                            start_texture.gameObject.active = false;
                            lock_texture.gameObject.active = true;
                        }
                }
            }
        } else
        {
            // The upper bound comes from level_tex even on map 1, so with six textures the last
            // index is 5.
            if (cur_level < level_tex.Length - 1)
            {
                cur_level++;
                if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                    level_gallery.texture = level_tex[cur_level];
                if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                    level_gallery.texture = level_tex1[cur_level];
                if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                    if (PlayerPrefs.GetInt("level1_" + cur_level) == 1)
                    {
                        Debug.Log("Scene 1");
                        // lvlno is capped at 5 going forward, so it stays within 0..5.
                        if (lvlno < 5)
                            lvlno++;
                        PlayerPrefs.SetInt("lvl1_" + lvlno, lvlno);
                        Debug.Log("lvl1_" + lvlno);
                        start_texture.gameObject.active = true;
                        lock_texture.gameObject.active = false;
                    }
                    else
                    {
                        start_texture.gameObject.active = false;
                        lock_texture.gameObject.active = true;
                    }
                else if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                    if (PlayerPrefs.GetInt("level2_" + cur_level) == 1)
                    {
                        Debug.Log("Scene 2");
                        if (lvlno < 5)
                            lvlno++;
                        PlayerPrefs.SetInt("lvl2_" + lvlno, lvlno);
                        Debug.Log("lvl2_" + lvlno);
                        start_texture.gameObject.active = true;
                        lock_texture.gameObject.active = false;
                    }
                    else
                    {
                        start_texture.gameObject.active = false;
                        lock_texture.gameObject.active = true;
                    }
            }
        }
    }
    /// <summary>
    /// True only for Android and iPhone players, the platforms that use the touch loop.
    /// </summary>
    public virtual bool IsMobile()
    {
        bool isMobile = Application.platform == RuntimePlatform.Android;
        if (!isMobile)
        {
            isMobile = (Application.platform == RuntimePlatform.IPhonePlayer);
        }
        return isMobile;
    }
}
