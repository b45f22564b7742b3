/*
 * Switches one level button between three looks: completed with a star rating, currently
 * selectable with a highlight effect, or locked. SetLight instead lights the lights one by one
 * from Update and ends in the selectable look. The highlight effect is created once through
 * SelectLevelManager and after that only toggled. The separate entry effect is created on demand
 * and destroyed on removal or when the component is disabled.
 */
using UnityEngine;

public class LevelStateSet : MonoBehaviour
{
    public GUI3DButton selectLevel;
    public GameObject effect;

    public GUI3DObject levelIcon;
    public GUI3DObject levelLock;
    public GUI3DObject[] nums;
    public GUI3DObject[] stars;
    public GUI3DObject[] lights;

    private GameObject effectNew;

    private GUI3DButton levelBtn;

    private GameObject clone;

    private bool isMove;

    private int num;
    private float timer;

    /// <summary>
    /// Stars whose index is below starNum get the filled skin and the rest get the shadow. For
    /// example, starNum 2 with three stars gives filled, filled, shadow. A starNum at or above
    /// stars.Length fills all of them, and 0 or less fills none.
    /// </summary>
    public void SetStar(int starNum)
    {
        selectLevel.enabled = true;

        levelIcon.ObjectSize = Vector2.zero;
        levelIcon.RefreshMaterial(GUI3DSkinType.SelectLevel_bg_1);

        levelLock.gameObject.SetActive(false);

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(true);

            if (i < starNum)
            {
                stars[i].RefreshMaterial(GUI3DSkinType.SelectLevel_star);
            }
            else
            {
                stars[i].RefreshMaterial(GUI3DSkinType.SelectLevel_starShadow);
            }
        }

        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].RefreshMaterial(GUI3DSkinType.SelectLevel_Finger);
        }

        for (int i = 0; i < nums.Length; i++)
        {
            nums[i].gameObject.SetActive(true);
        }

        effect.SetActive(false);

        if (effectNew)
        {
            effectNew.SetActive(false);
        }
    }

    public void SetSelect()
    {
        selectLevel.enabled = true;

        levelIcon.ObjectSize = Vector2.zero;
        levelIcon.RefreshMaterial(GUI3DSkinType.SelectLevel_bgSelect);

        levelLock.gameObject.SetActive(false);

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < nums.Length; i++)
        {
            nums[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].RefreshMaterial(GUI3DSkinType.SelectLevel_Finger);
        }

        // Created on first use and kept, so later calls only re-enable the same object.
        if (!effectNew)
        {
            effectNew = SelectLevelManager.Instance.GetEffectsSelect(transform, 40);
        }
        effectNew.SetActive(true);
    }

    public void SetLock()
    {
        // The button component is disabled here and enabled again by SetStar and SetSelect.
        selectLevel.enabled = false;

        levelIcon.ObjectSize = Vector2.zero;
        levelIcon.RefreshMaterial(GUI3DSkinType.SelectLevel_bgSelect);

        levelLock.gameObject.SetActive(true);

        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].RefreshMaterial(GUI3DSkinType.SelectLevel_FingerShadow);
        }

        for (int i = 0; i < nums.Length; i++)
        {
            nums[i].gameObject.SetActive(false);
        }

        effect.SetActive(false);

        if (effectNew)
        {
            effectNew.SetActive(false);
        }
    }

    /// <summary>
    /// Only arms the animation; Update does the work. Lights not yet reached keep their previous
    /// skin, such as the shadow set by SetLock.
    /// </summary>
    public void SetLight()
    {
        isMove = true;
        num = 0;
        timer = 0;
    }

    void Awake()
    {
        effect.transform.localPosition = new Vector3(0, 10f, 0);
        effect.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }

    void Start()
    {
        // Moves the button 60 units toward negative z, once, at Start.
        transform.localPosition += new Vector3(0, 0, -60);

        levelBtn = GetComponent<GUI3DButton>();
        levelBtn.ReleaseEvent += OnRelease;
    }

    void OnRelease(GUI3DOnReleaseEvent evt)
    {
    }

    public void SetEffectEnter()
    {
        clone = SelectLevelManager.Instance.GetEffectsEnter(transform, 30);

        if (effectNew)
        {
            effectNew.SetActive(false);
        }
    }

    public void RemoveEffectEnter()
    {
        if (clone)
        {
            Destroy(clone);
        }
    }

    void Update()
    {
        if (isMove)
        {
            timer += Time.deltaTime;
            // Lights one entry every 0.3 s. The timer resets to 0 rather than subtracting, so any
            // overshoot is dropped. With three lights, SetSelect runs after about 0.9 s.
            if (timer >= 0.3f)
            {
                timer = 0;

                lights[num].RefreshMaterial(GUI3DSkinType.SelectLevel_Finger);
                num++;

                if (num >= lights.Length)
                {
                    SetSelect();
                    isMove = false;
                }
            }
        }
    }

    /// <summary>
    /// Destroys any entry effect when the component is disabled, the same way RemoveEffectEnter
    /// does.
    /// </summary>
    void OnDisable()
    {
        if (clone)
        {
            Destroy(clone);
        }
    }

    void OnEnable()
    {
      
    }
}
