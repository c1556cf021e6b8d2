/*
 * Drives a character customisation screen. Three tab buttons choose whether the left and right
 * arrows change skin, shirt or shorts, and the arrows step through the configured arrays, wrapping
 * at both ends. Each step writes the new texture or colour onto a fixed material slot of the
 * player's renderer and copies it into GameManager.instance, so the choice outlives this screen.
 * Start caches the renderer and seeds the indices from GameManager, and it must run before any
 * arrow press. A helper also draws non-repeating random ints into per-category lists, which the
 * ClearUsed methods empty once their count reaches the array length.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DisplayCharactersHandler : MonoBehaviour
{

    public Color[] shortsColor;
    public Color[] ShirtsColor;

    public Texture[] availableSkins;
    public Texture[] availableShirts;

    public GameObject PlayerCharcter;

    /// <summary>
    /// Holds 1 for skin, 2 for shirt and 3 for shorts. It stays 0 until Start runs, and while it is
    /// 0 the arrow handlers do nothing.
    /// </summary>
    private int _selectionNumber;

    /// <summary>
    /// Hold values already returned by UniqueRandomInt, one list per category.
    /// </summary>
    private List<int> usedShirts = new List<int>();
    private List<int> usedShorts = new List<int>();
    private List<int> usedSkins = new List<int>();
    private Renderer playerRender;

    private int SkinIndex;
    private int ShirtIndex;
    private int ShortsIndex;
    private int ShirtTextureIndex;

    public Button SkinButton, ShirtButton, ShortButton;

    /// <summary>
    /// Follows the component's enabled state through OnEnable and OnDisable.
    /// </summary>
    public bool isCheracterScreenActive;

    void OnEnable()
    {
        isCheracterScreenActive = true;
    }

    void OnDisable()
    {
        isCheracterScreenActive = false;
    }

    void Start()
    {
        // Material slots on this renderer are fixed: 0 holds the shorts colour, 1 the skin
        // texture, and 2 the shirt colour and texture.
        playerRender = PlayerCharcter.GetComponentInChildren<Renderer>();
        OnSkinButton();

        // Indices start from the values stored in GameManager, so the arrows continue from the
        // saved look and not from zero.
        SkinIndex = GameManager.instance.OwnSkinTexturIndex;
        ShirtIndex = GameManager.instance.ShirtColorIndex;
        ShortsIndex = GameManager.instance.ShortsColorIndex;

        ShirtTextureIndex = GameManager.instance.ShirtTextureIndex;
    }

	/// <summary>
	/// Each tab handler disables its own button and enables the other two, so the active category
	/// shows as non-interactable.
	/// </summary>
	public void OnSkinButton()
    {
        _selectionNumber = 1;
        SkinButton.interactable = false;
        ShirtButton.interactable = true;
        ShortButton.interactable = true;
    }

    public void OnShirtButton()
    {
        _selectionNumber = 2;
        SkinButton.interactable = true;
        ShirtButton.interactable = false;
        ShortButton.interactable = true;
    }

    public void OnShortButton()
    {
        _selectionNumber = 3;
        SkinButton.interactable = true;
        ShirtButton.interactable = true;
        ShortButton.interactable = false;
    }

    public void OnLeftArrowButton()
    {
        if(_selectionNumber == 1)
        {
            SetRandomLeftSkin();
        }
        if(_selectionNumber == 2)
        {
           SetRandomLeftShirt();
        }
        if (_selectionNumber == 3)
        {
            SetRandomLeftShort();
        }
    }

    public void OnRightArrowButton()
    {
        if(_selectionNumber == 1)
        {
            SetRandomRightSkin();
        }
        if(_selectionNumber == 2)
        {
            SetRandomRightShirt();
        }
        if (_selectionNumber == 3)
        {
            SetRandomRightShort();
        }
    }

    /// <summary>
    /// Steps forward and wraps. For example, with 4 skins, index 3 becomes 4 and is reset to 0.
    /// </summary>
    void SetRandomRightSkin()
    {
        if (SkinIndex < availableSkins.Length)
        {
            SkinIndex++;
            if (SkinIndex == availableSkins.Length)
            {
                SkinIndex = 0;
            }
        }
        playerRender.materials[1].mainTexture = availableSkins[SkinIndex];
        GameManager.instance.SkinTexture = playerRender.materials[1].mainTexture;
    }
    /// <summary>
    /// Steps back and wraps. With 4 skins, index 0 becomes -1 and is set to 3.
    /// </summary>
    void SetRandomLeftSkin()
    {
        if (SkinIndex >= 0)
        {
            SkinIndex--;
            if (SkinIndex < 0)
            {
               SkinIndex = availableSkins.Length - 1;
            }
        }
        playerRender.materials[1].mainTexture = availableSkins[SkinIndex];
        GameManager.instance.SkinTexture = playerRender.materials[1].mainTexture;
    }

    /// <summary>
    /// The colour index and the texture index advance together but wrap separately. With 3 colours
    /// and 2 textures, starting at (0,0), successive presses give (1,1), (2,0), (0,1) and (1,0).
    /// </summary>
    public void SetRandomRightShirt()
    {
        if (ShirtIndex < ShirtsColor.Length)
        {
            ShirtIndex++;
            if (ShirtIndex == ShirtsColor.Length)
            {
                ShirtIndex = 0;
            }
        }

        if(ShirtTextureIndex < availableShirts.Length)
        {
            ShirtTextureIndex++;
            if(ShirtTextureIndex == availableShirts.Length)
            {
                ShirtTextureIndex = 0;
            }
        }
        playerRender.materials[2].color = ShirtsColor[ShirtIndex];
        playerRender.materials[2].mainTexture = availableShirts[ShirtTextureIndex];
        GameManager.instance.OwnShirtColor = playerRender.materials[2].color;
        GameManager.instance.ShirtTexture = playerRender.materials[2].mainTexture;
    }
    /// <summary>
    /// Resets a list only when it holds as many entries as the matching array has elements.
    /// </summary>
    void ClearUsedShortsList()
    {
        if (usedShorts.Count == shortsColor.Length)
        {
            usedShorts.Clear();
        }
    }

    void ClearUsedShirtsList()
    {
        if (usedShirts.Count == ShirtsColor.Length)
        {
            usedShirts.Clear();
        }
    }

    void ClearUsedSkinsList()
    {
        if (usedSkins.Count == availableSkins.Length)
        {
            usedSkins.Clear();
        }
    }
    /// <summary>
    /// This mirrors SetRandomRightShirt in reverse. Both indices step back together and each wraps
    /// to its own array's last element.
    /// </summary>
    public void SetRandomLeftShirt()
    {
        if (ShirtIndex>= 0)
        {
            ShirtIndex--;
            if (ShirtIndex < 0)
            {
                ShirtIndex = ShirtsColor.Length - 1;
            }
        }
        if (ShirtTextureIndex >= 0)
        {
            ShirtTextureIndex--;
            if (ShirtTextureIndex < 0)
            {
                ShirtTextureIndex = availableShirts.Length - 1;
            }
        }
        playerRender.materials[2].color = ShirtsColor[ShirtIndex];
        playerRender.materials[2].mainTexture = availableShirts[ShirtTextureIndex];
        GameManager.instance.OwnShirtColor = playerRender.materials[2].color;
        GameManager.instance.ShirtTexture = playerRender.materials[2].mainTexture;
    }

    /// <summary>
    /// Shorts change only the colour of material 0, and no texture is set.
    /// </summary>
    public void SetRandomRightShort()
    {
        if (ShortsIndex < shortsColor.Length)
        {
            ShortsIndex++;
            if (ShortsIndex == shortsColor.Length)
            {
                ShortsIndex = 0;
            }
        }
        playerRender.materials[0].color = shortsColor[ShortsIndex];
        GameManager.instance.OwnShortColor = playerRender.materials[0].color;
    }

    public void SetRandomLeftShort()
    {
        if (ShortsIndex >= 0)
        {
            ShortsIndex--;
            if (ShortsIndex < 0)
            {
                ShortsIndex = shortsColor.Length - 1;
            }
        }
        playerRender.materials[0].color = shortsColor[ShortsIndex];
        GameManager.instance.OwnShortColor = playerRender.materials[0].color;
    }

    /// <summary>
    /// Random.Range with ints excludes max, so results lie in [min, max). Draws repeat until a
    /// value not yet in usedList appears, which is then recorded there so later calls skip it.
    /// </summary>
    public int UniqueRandomInt(List<int> usedList, int min, int max)
    {
        int newValue = Random.Range(min, max);
        while (usedList.Contains(newValue))
        {
            newValue = Random.Range(min, max);
        }
        usedList.Add(newValue);
        return newValue;
    }
   
}
