/*
 * Runs one puzzle stage. After base startup and a fade-in it shows the tool bars and banners, then
 * reacts to taps, location changes and item-use calls. Removing four screws while holding item 10
 * gives item 11. Using item 11 gives item 12, and using item 12 activates a fridge mold that
 * becomes a second mold after three location changes; taking that mold gives item 13. Each item
 * step saves its state in PlayerPrefs. Letter buttons flash briefly and pass a zero-based index to
 * a tenkey gimmick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager04:GameManager
{

    //--------
    public GameObject[] shelf_input_screw;
    /// <summary>
    /// Counts calls to UseDriver_01. The mold is released only on the call where this reaches
    /// exactly 4.
    /// </summary>
    int screw_cnt = 0;

    public GameObject[] shelf_input_mold;
    public GameObject fridge_mold_01;
    public GameObject fridge_mold_02;
    /// <summary>
    /// Counts LocationEvent calls while fridge_mold_01 is active. It is never reset.
    /// </summary>
    int move_cnt = 0;

    public Gimmic_Tenkey st04_tenkey;

    public GameObject[] btn_alpha_on, btn_alpha_off;

    public GameObject[] sponge_01;

    //--------
    public override void StageInit()
    {

    }

    protected override IEnumerator Start()
    {
        // Base startup must finish before the fade-in and before the UI bars are enabled.
        yield return StartCoroutine(base.Start());

        yield return StartCoroutine(MainFadeIn(1.5f));

        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        screen.blocker.SetActive(false);

        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.BannerShow("下段バナー");
    }


    protected override void StageUpdate()
    {

    }



    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        string gname = string.Empty;
        string gname_2d = string.Empty;

        if (obj3d != null)
        {
            gname = obj3d.name;
        }
        if (obj2d != null)
        {
            gname_2d = obj2d.name;
        }

        if (gname.Contains("St04_Btn_Alpha_"))
        {
            AudioController.Play("stage_tenkey");
            // The text after the prefix is parsed as a number, for example "St04_Btn_Alpha_3"
            // gives 3, which becomes index 2 below. A suffix that is not a number makes int.Parse
            // throw.
            int num = int.Parse(gname.Replace("St04_Btn_Alpha_", string.Empty));
            num--;
            StartCoroutine(ShelfInput(num));
        }
    }

    public override void LocationEvent(int screen_num)
    {
        if (fridge_mold_01.activeSelf == true)
        {
            move_cnt++;
            // Equality means the swap happens once, on the third qualifying call. Afterwards
            // fridge_mold_01 is inactive, so counting stops.
            if (move_cnt == 3)
            {
                fridge_mold_01.SetActive(false);
                fridge_mold_02.SetActive(true);
            }
        }
    }

    public override void TapBtnAction()
    {
        base.TapBtnAction();
        switch (ui.text.text_gimmic)
        {
            case "":
                break;
        }
    }
    public override void BackBtnAction()
    {
        base.BackBtnAction();
    }




    public void UseDriver_01(int num)
    {
        shelf_input_screw[num].SetActive(false);
        // The count rises on every call, even without Item10, so screws removed earlier still
        // count.
        screw_cnt++;    

        if(item.item_state.Contains("Item10") == true)
        {
            // Item 10 is consumed and the mold is released only if Item10 is held when the fourth
            // screw comes out.
            if (screw_cnt == 4)
            {
                ItemUse(10);
                PlayerPrefs.SetString("item10", "use");
                GetMold_01();
            }
        }
    }

    public void GetMold_01()
    {
        for(int i = 0;i < shelf_input_mold.Length; i++)
        {
            shelf_input_mold[i].SetActive(false);
        }

        ItemGet(11, "on");
        UpscreenShow("item_chocomold_01");
        SetLookData();
        PlayerPrefs.SetString("item11", "get");
    }



    public void UseMold_01()
    {
        if (item.item_state.Contains("Item11") == true)
        {
            ItemUse(11);
            PlayerPrefs.SetString("item11", "use");
            GetMold_02();
        }
    }

    public void GetMold_02()
    {
        ItemGet(12, "on");
        UpscreenShow("item_chocomold_02");
        SetLookData();
        PlayerPrefs.SetString("item12", "get");
    }

    public void UseMold_02()
    {
        if (item.item_state.Contains("Item12") == true)
        {
            ItemUse(12);
            PlayerPrefs.SetString("item12", "use");
            fridge_mold_01.SetActive(true);
            
        }
    }

    public void GetAlphaChoco_01()
    {
        fridge_mold_02.SetActive(false);
        ItemGet(13, "on");
        UpscreenShow("item_alpha_01");
        SetLookData();
        PlayerPrefs.SetString("item13", "get");
    }

    public void UseAlphaChoco_01()
    {
        if (item.item_state.Contains("Item13") == true)
        {
            ItemUse(13);
            PlayerPrefs.SetString("item13", "use");
        }

    }

    IEnumerator ShelfInput(int btn)
    {
        btn_alpha_off[0].SetActive(false);
        btn_alpha_on[1].SetActive(true);
        // The button images switch for 0.1 seconds before the input reaches the tenkey.
        yield return new WaitForSeconds(0.1f);
        btn_alpha_off[0].SetActive(true);
        btn_alpha_on[1].SetActive(false);

        st04_tenkey.TenkeyInput(btn);
    }

    public void ShelfInput()
    {
        // This overload takes no arguments and only saves the cleared flag.
        PlayerPrefs.SetString("shelfinput", "clear");
    }




    public void BtnChoco_01Ng()
    {

    }

    public void GetSponge_01()
    {
        ItemGet(14, "on");
        UpscreenShow("item_sponge_01");
        SetLookData();
        PlayerPrefs.SetString("item14", "get");
    }
}
