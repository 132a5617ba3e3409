/*
 * A map-picker button for the map menu, with each instance acting as next, previous or buy. All
 * instances share the static cur_scene. Whenever the map shown is unlocked, its index is saved as
 * the "scene" preference, which the level menu and MainMenuButtons read. Buying spends the saved
 * coins and sets the map's "scene_N" flag. buttonAction is a coroutine so a failed purchase can
 * show the no-coins text for one second before hiding it. Start unlocks map 0, and only the
 * next-button instance resets the index.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each map gallery button instance picks one of these roles in the inspector.
/// </summary>
public enum SCENE_GALLARY
{
    SCENE_NEXT,
    SCENE_PREV,
    SCENE_BUY
}

[Serializable]
public class GallaryScene : MonoBehaviour
{
    /// <summary>
    /// Chosen per instance in the inspector; buttonAction branches on it.
    /// </summary>
    public SCENE_GALLARY scenegallary = SCENE_GALLARY.SCENE_NEXT;
    public GUITexture scene_gallery;
    public Texture2D[] scene_tex;
    public Texture2D[] scene_tex2d;
    public GUITexture scene_texture;
    public GUITexture lock_texture;
    public GUITexture buy_texture;
    public GUITexture next_texture;
    public GUIText coins;
    public AudioClip Sound;
    public GUIText scene_coins;
    public GUIText no_coins;

    [NonSerialized]
    public static int cur_scene;

    [NonSerialized]
    public static int total_coins;

    public virtual void Start()
    {
        if (scenegallary == SCENE_GALLARY.SCENE_NEXT)
            cur_scene = 0;
        // Each instance saves the current index as the selected map when the menu opens.
        PlayerPrefs.SetInt("scene", cur_scene);
        PlayerPrefs.SetInt("scene_0", 1);
        if (MenuMusic.is_Music_On)
            GameObject.Find("MainMusic").SendMessage("MainMenuMusicOn");
        else
            GameObject.Find("MainMusic").SendMessage("MainMenuMusicOff");
        no_coins.gameObject.active = false;
        Debug.Log("cur_scene" + cur_scene);
        // For an unlocked map, hides the price, lock, buy button and no-coins text.
        if (PlayerPrefs.GetInt("scene_" + cur_scene) == 1)
        {
            buy_texture.gameObject.active = false;
            lock_texture.gameObject.active = false;
            scene_coins.gameObject.active = false;
            no_coins.gameObject.active = false;
        }
    }
    public virtual void Update()
    {
        total_coins = PlayerPrefs.GetInt("coins");
        coins.text = string.Empty + total_coins;
        // The Android back key returns to the vehicle menu.
        if (Application.platform == RuntimePlatform.Android &&
        Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("MenuVehicle");
        }
        // Press and release follow the same pattern as GallaryLevel: pressed look on touch start,
        // action only on a release inside the button.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began && scene_texture.HitTest(touch.position))
            {
                if (MenuSound.is_Sound_On)
                    GetComponent<AudioSource>().PlayOneShot(Sound);
                scene_texture.texture = scene_tex2d[1];
            }
            if (touch.phase == TouchPhase.Ended)
            {
                scene_texture.texture = scene_tex2d[0];
                if (scene_texture.HitTest(touch.position))
                    StartCoroutine(buttonAction());
            }
        }
    }
    public virtual void OnMouseEnter()
    {
        if (!IsMobile())
        {
            if (MenuSound.is_Sound_On)
                GetComponent<AudioSource>().PlayOneShot(Sound);
            scene_texture.texture = scene_tex2d[1];
        }
    }
    public virtual void OnMouseExit()
    {
        if (!IsMobile())
            scene_texture.texture = scene_tex2d[0];
    }
    public virtual void OnMouseUp()
    {
        if (!IsMobile())
            StartCoroutine(buttonAction());
    }
    /// <summary>
    /// Dispatches on the role. Buy works on cur_scene, previous and next move it within
    /// 0..scene_tex.Length-1, and after a move the lock, buy, price and next images are set from
    /// that map's unlock flag.
    /// </summary>
    public virtual IEnumerator buttonAction()
    {
        if (scenegallary != SCENE_GALLARY.SCENE_NEXT)
        {
            if (scenegallary != SCENE_GALLARY.SCENE_PREV)
            {
                if (scenegallary == SCENE_GALLARY.SCENE_BUY)
                {
                        // Coins are read fresh from preferences so the purchase uses the saved
                        // balance. Only maps 1, 2 and 3 have prices; for any other index a buy
                        // press does nothing.
                        total_coins = PlayerPrefs.GetInt("coins");
                        if (cur_scene == 1)
                        {
                        if (total_coins >= 20000)
                        {
                            total_coins -= 10000;
                            // Saves the unlock flag and the reduced balance. For map 3 with 35000
                            // coins, the check passes and 5000 coins remain.
                            PlayerPrefs.SetInt("scene_" + cur_scene, 1);
                            PlayerPrefs.SetInt("coins", total_coins);
                            scene_coins.gameObject.active = false;
                            next_texture.gameObject.active = true;
                            buy_texture.gameObject.active = false;
                            lock_texture.gameObject.active = false;
                        }
                        else
                        {
                            // Shows the no-coins text, suspends the coroutine for one second, then
                            // hides it.
                            no_coins.gameObject.active = true;
                            yield return new WaitForSeconds(1);
                            no_coins.gameObject.active = false;
                        }
                            }
                        else if (cur_scene == 2)
                        {
                        if (total_coins >= 20000)
                        {
                            total_coins -= 20000;
                            PlayerPrefs.SetInt("scene_" + cur_scene, 1);
                            PlayerPrefs.SetInt("coins", total_coins);
                            next_texture.gameObject.active = true;
                            buy_texture.gameObject.active = false;
                            lock_texture.gameObject.active = false;
                        }
                        else
                        {
                            no_coins.gameObject.active = true;
                            yield return new WaitForSeconds(1);
                            no_coins.gameObject.active = false;
                        }
                        }
                        else if (cur_scene == 3)
                        {
                        // Map 3 needs at least 30000 coins and costs that much.
                        if (total_coins >= 30000)
                        {
                            total_coins -= 30000;
                            PlayerPrefs.SetInt("scene_" + cur_scene, 1);
                            PlayerPrefs.SetInt("coins", total_coins);
                            next_texture.gameObject.active = true;
                            buy_texture.gameObject.active = false;
                            lock_texture.gameObject.active = false;
                        }
                        else
                        {
                            no_coins.gameObject.active = true;
                            yield return new WaitForSeconds(1);
                            no_coins.gameObject.active = false;
                        }
                    }
                    }
                    }
                else
                {
                // Previous stops at map 0.
                if (cur_scene > 0)
                {
                    cur_scene--;
                    scene_gallery.texture = scene_tex[cur_scene];
                    Debug.Log("cur_scene" + cur_scene);
                    if (PlayerPrefs.GetInt("scene_" + cur_scene) == 1)
                    {
                        // Only unlocked maps become the saved selection.
                        PlayerPrefs.SetInt("scene", cur_scene);
                        next_texture.gameObject.active = true;
                        scene_coins.gameObject.active = false;
                        lock_texture.gameObject.active = false;
                        buy_texture.gameObject.active = false;
                    }
                    else if (cur_scene == 2)
                    {
                        scene_coins.gameObject.active = false;
                        lock_texture.gameObject.active = false;
                    }
                    else
                    {
                        // Any other locked map shows price, lock and buy and hides next.
                        scene_coins.gameObject.active = true;
                        next_texture.gameObject.active = false;
                        lock_texture.gameObject.active = true;
                        buy_texture.gameObject.active = true;
                    }
                }
            }
        } else
        {
            // Next stops at the last entry of scene_tex.
            if (cur_scene < scene_tex.Length - 1)
            {
                cur_scene++;
                Debug.Log("cur_scene :" + cur_scene);
                scene_gallery.texture = scene_tex[cur_scene];
                if (PlayerPrefs.GetInt("scene_" + cur_scene) == 1)
                {
                    // Same as the previous branch: an unlocked map is saved as the selection and
                    // the next button appears.
                    PlayerPrefs.SetInt("scene", cur_scene);
                    scene_coins.gameObject.active = false;
                    next_texture.gameObject.active = true;
                    lock_texture.gameObject.active = false;
                    buy_texture.gameObject.active = false;
                } else if (cur_scene == 2)
                {
                    lock_texture.gameObject.active = false;
                    scene_coins.gameObject.active = false;
                } else
                {
                    next_texture.gameObject.active = false;
                    lock_texture.gameObject.active = true;
                    buy_texture.gameObject.active = true;
                    scene_coins.gameObject.active = true;
                }
            }
        }
    }
    /// <summary>
    /// True only for Android and iPhone players.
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
