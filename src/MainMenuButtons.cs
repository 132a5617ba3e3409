/*
 * A general menu button whose role is chosen per instance from MainMenu. It shares the touch and
 * mouse feedback of the gallery buttons. buttonAction loads scenes or changes game state for that
 * role, reading the static gallery indices and the saved unlock flags. Level scene names are built
 * from a map prefix, lvl1_ or lvl2_, and a one-based level number.
 */
using System;
using UnityEngine;

/// <summary>
/// Each menu button instance picks one of these roles in the inspector.
/// </summary>
public enum MainMenu
{
    CAR_NEXT,
    CAR_MORE,
    SCENE_NEXT,
    SCENE_BACK,
    LEVEL_BACK,
    LEVEL_START,
    MAINMENU,
    RETRY,
    RESUME,
    PAUSE,
    NEXTLEVEL,
    EXIT
}

[Serializable]
public class MainMenuButtons : MonoBehaviour
{
    public MainMenu menu = MainMenu.CAR_NEXT;
    public Texture2D[] car_tex2d;
    public GUITexture car_texture;
    public GUITexture loading;
    public AudioClip Sound;
    [NonSerialized]
    public static int car;

    [NonSerialized]
    public static int adds;

    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        // A touch release inside the button acts before the normal texture is restored.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began && car_texture.HitTest(touch.position))
            {
                if (MenuSound.is_Sound_On)
                    GetComponent<AudioSource>().PlayOneShot(Sound);
                car_texture.texture = car_tex2d[1];
            }
            if (touch.phase == TouchPhase.Ended)
            {
                if (car_texture.HitTest(touch.position))
                    buttonAction();
                car_texture.texture = car_tex2d[0];
            }
        }
    }
    public virtual void OnMouseEnter()
    {
        if (!IsMobile())
        {
            if (MenuSound.is_Sound_On)
                GetComponent<AudioSource>().PlayOneShot(Sound);
            car_texture.texture = car_tex2d[1];
        }
    }
    public virtual void OnMouseExit()
    {
        if (!IsMobile())
            car_texture.texture = car_tex2d[0];
    }
    public virtual void OnMouseUp()
    {
        if (!IsMobile())
            buttonAction();
    }
    public virtual void buttonAction()
    {
        switch (menu)
        {
            case MainMenu.CAR_NEXT:
                // Advances only when the selected car's unlock flag is set.
                if (PlayerPrefs.GetInt("car_" + GallaryCar.cur_car) == 1)
                    Application.LoadLevel("MenuScene");
                break;
            case MainMenu.CAR_MORE:
                // Opens an external store page.
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;
            case MainMenu.SCENE_NEXT:
                // Advances only when the selected map is unlocked.
                if (PlayerPrefs.GetInt("scene_" + GallaryScene.cur_scene) == 1)
                    Application.LoadLevel("MenuLevel");
                break;
            case MainMenu.SCENE_BACK:
                Application.LoadLevel("MenuVehicle");
                break;
            case MainMenu.LEVEL_BACK:
                Application.LoadLevel("MenuScene");
                break;
            // The gallery index is zero-based but scene names are one-based, so the index is
            // incremented first: index 0 on map 0 loads lvl1_1. The map 2 check loads lvl2_
            // scenes.
            case MainMenu.LEVEL_START:
                if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                {
                    GallaryLevel.cur_level++;
                    Application.LoadLevel("lvl1_" + GallaryLevel.cur_level);
                    Debug.Log("lvl1_" + GallaryLevel.cur_level);
                }
                if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                {
                    GallaryLevel.cur_level++;
                    Application.LoadLevel("lvl2_" + GallaryLevel.cur_level);
                    Debug.Log("lvl2_" + GallaryLevel.cur_level);
                }
                if (PlayerPrefs.GetInt("scene_" + GallaryScene.cur_scene) == 1 && GallaryScene.cur_scene == 2)
                {
                    GallaryLevel.cur_level++;
                    Application.LoadLevel("lvl2_" + GallaryLevel.cur_level);
                    Debug.Log("lvl1_" + GallaryLevel.cur_level);
                }
                break;
            case MainMenu.MAINMENU:
                Application.LoadLevel("MenuLevel");
                break;
            case MainMenu.RETRY:
                // No increment here, because after a start cur_level already holds the one-based
                // number of the level being played.
                if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                    Application.LoadLevel("lvl1_" + GallaryLevel.cur_level);
                if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                    Application.LoadLevel("lvl2_" + GallaryLevel.cur_level);
                if (PlayerPrefs.GetInt("scene_" + GallaryScene.cur_scene) == 1 && GallaryScene.cur_scene == 2)
                    Application.LoadLevel("lvl2_" + GallaryLevel.cur_level);
                break;
            case MainMenu.RESUME:
                // Restores normal time flow, which a pause elsewhere would have changed.
                Time.timeScale = 1;
                break;
            case MainMenu.PAUSE:
                Application.LoadLevel("MenuScene");
                break;
            case MainMenu.NEXTLEVEL:
            {
                if (PlayerPrefs.GetInt("scene_0") == 1 && PlayerPrefs.GetInt("scene") == 0)
                {
                    // The pre-increment both advances the shared index and builds the name:
                    // cur_level 3 loads lvl1_4.
                    Application.LoadLevel("lvl1_" + ++GallaryLevel.cur_level);
                }
                if (PlayerPrefs.GetInt("scene_1") == 1 && PlayerPrefs.GetInt("scene") == 1)
                {
                    Application.LoadLevel("lvl2_" + ++GallaryLevel.cur_level);
                }
                if (PlayerPrefs.GetInt("scene_" + GallaryScene.cur_scene) == 1 && GallaryScene.cur_scene == 2)
                {
                    Application.LoadLevel("lvl2_" + ++GallaryLevel.cur_level);
                }
            }
                break;
            case MainMenu.EXIT:
                Application.Quit();
                break;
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
