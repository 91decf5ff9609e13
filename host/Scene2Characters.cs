// Scene 2, the characters' and weapons' jobs (character store, equip, video unlock, random buy, upgrade,
// milestone unlocks, trial, ammo, car carousel): the shapes the store, the trial and ammo panels read.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>A scroll view whose ScrollRect holds its content child.</summary>
    static GameObject ScrollView(string name, Transform parent)
    {
        GameObject view = Ui(name, typeof(ScrollRect), parent);
        view.GetComponent<ScrollRect>().content = (RectTransform)Make("Content", view.transform).transform;
        return view;
    }

    /// <summary>A button that shows its label on child 1's first child.</summary>
    static Button LabelledButton(string name, Transform parent)
    {
        GameObject button = Ui(name, typeof(Button), parent, null, null);
        Add<Text>("Label", button.transform.GetChild(1));
        return button.GetComponent<Button>();
    }

    static partial void CharacterJobs()
    {
        // The menu models: each shows its skinned mesh on its first child; the drop and trial panels
        // show a copy of the model prefab, and the skill icon has one sprite per skill the table uses.
        foreach (GameObject model in One<UtilsCtrl>().charObject) Add<SkinnedMeshRenderer>("Body", model.transform);
        One<UIRewads>().characters = Many(Characters, i => Prefab("CharacterModel" + i, typeof(Animator)));

        // The store: one scroll view per tab, and the item prefab's children 0 to 8 (selected mark,
        // lock, portrait, video button with its count, red dot, two unread, trial mark, level).
        UICharacterList list = One<UICharacterList>();
        list.scrollViewStone = ScrollView("ScrollViewStone", list.transform);
        list.scrollViewAchi = ScrollView("ScrollViewAchi", list.transform);
        list.scrollViewWheel = ScrollView("ScrollViewWheel", list.transform);
        list.scrollViewDaily = ScrollView("ScrollViewDaily", list.transform);
        list.btnUpgrade = LabelledButton("btnUpgrade", list.transform);
        list.btnUpgrade.onClick.AddPersistentListener(list.OnBtnUpgrade);
        list.btnUpgradeAD = LabelledButton("btnUpgradeAD", list.transform);
        list.btnUpgradeAD.onClick.AddPersistentListener(list.OnBtnUpgradeAD);
        list.particleUpgrade = Ui("particleUpgrade", null, list.transform, typeof(ParticleSystem));
        list.item = EngineLoop.BuildAsset(() =>
        {
            GameObject item = Ui("CharacterItem", typeof(Button), null, null, null, typeof(Image), typeof(Button), null, null, null, null, null);
            Add<Text>("Count", item.transform.GetChild(3));
            Add<Text>("Level", item.transform.GetChild(8));
            return item;
        });
        list.gameObject.SetActive(false);

        // The trial panel's weapon display: ammo_id picks a child of the first child.
        UITrial trial = One<UITrial>();
        trial.weapons = Ui("TrialWeapons", null, trial.transform, new System.Type[1]).transform;
        Make("Ammo0", trial.weapons.GetChild(0));
        trial.gameObject.SetActive(false);
        // Giving up a run (where TrialReset ends the loan) sets the run canvas's render mode.
        One<UIManager>().CanvasPLaneDistance = Ui("CanvasPLaneDistance", typeof(Canvas));

        // The ammo panel: one item per AmmoList row (lock, check mark, new tip), and the ammo stats.
        AmmoSelection ammo = Add<AmmoSelection>("AmmoSelection");
        ammo.ammoScrollParent = Make("AmmoContent", ammo.transform).transform;
        ammo.ammoAttrObj = One<AmmoAttr>().gameObject;
        ammo.ammoItem = EngineLoop.BuildAsset(() => Ui("AmmoItem", typeof(Button), null, null, null, null).AddComponent<Image>().gameObject);
        ammo.gameObject.SetActive(false);
        MenuButton("AmmoButton", ammo.OnBtnList);

        // The car carousel: two pictures to step between.
        Add<ChoseCarUI>("ChoseCarUI").AllCarSpr = new Sprite[2];
    }
}
