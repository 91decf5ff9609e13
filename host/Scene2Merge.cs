// Scene 2, the merge-idle board's jobs (buy, merge, recycle, crates, new level, shop, buffs, speed-up,
// UFO, auto-merge): where the board's slots, the recycle target and the character drop area sit on
// screen (in screen pixels, as the drag reads them), and the shapes the board's panels read.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>A board slot's rectangle on screen, in pixels.</summary>
    const float MergeSlotSize = 180f;

    /// <summary>Centre of board slot i on the 1080x1920 screen: 3 rows of 4, slot 0 top left.</summary>
    static Vector3 MergeSlotPoint(int i)
    {
        return new Vector3(240f + 200f * (i % 4), 1100f - 200f * (i / 4), 0f);
    }

    static partial void MergeJobs()
    {
        MergeBase board = One<MergeBase>();
        // A drag ends on the first slot, the recycle target or the character area whose rectangle holds the pointer.
        for (int i = 0; i < board.mergePositions.Length; i++)
        {
            board.mergePositions[i].position = MergeSlotPoint(i);
            ((RectTransform)board.mergePositions[i]).sizeDelta = new Vector2(MergeSlotSize, MergeSlotSize);
        }
        board.recycleImage = Ui("recycleImage", typeof(Image)).GetComponent<Image>();
        board.recycleImage.rectTransform.position = new Vector3(540f, 400f, 0f);
        board.recycleImage.rectTransform.sizeDelta = new Vector2(200f, 200f);
        board.roleObj = Make("roleObj");
        board.roleObj.transform.position = new Vector3(540f, 1600f, 0f);
        ((RectTransform)board.roleObj.transform).sizeDelta = new Vector2(300f, 300f);
        // Merge and crate-opening effects per slot, and the recycle effect.
        board.mergerParticleObjs = Many(12, i => Ui("MergeParticle" + i, typeof(ParticleSystem)));
        board.particleRecycle = Ui("particleRecycle", typeof(ParticleSystem));
        // The limited-time speed-up offer shows its text on its first child.
        board.speedUpExtra = Ui("speedUpExtra", null, null, typeof(Text));

        // The coin model that the reward popup shows for a coin drop (the quick-buy coin video).
        One<UIRewads>().coins = new GameObject[1];
        One<MergeNewLevel>().gameObject.AddComponent<Animator>();
        One<MergeUFO>().gameObject.AddComponent<Animator>();
        // The UFO drop's reward picture: income (0) or discount (1).
        One<MergeUFODrop>().rewardSprites = new Sprite[2];

        // The shop's rows: each row's buttons show their price or label on their first child.
        MergeStore store = board.storeObj.GetComponent<MergeStore>();
        store.storeItem = EngineLoop.BuildAsset(() =>
        {
            GameObject row = new GameObject("MergeStoreItem");
            MergeStoreItem item = row.AddComponent<MergeStoreItem>();
            item.btnCoins = Ui("btnCoins", typeof(Button), row.transform, typeof(Text));
            item.btnStones = Ui("btnStones", typeof(Button), row.transform, typeof(Text));
            item.btnAds = Ui("btnAds", typeof(Button), row.transform, typeof(Text));
            // Each of the row's buttons buys through its own row.
            foreach (GameObject button in new[] { item.btnCoins, item.btnStones, item.btnAds })
                button.GetComponent<Button>().onClick.AddPersistentListener(item.BtnBuy);
            return row;
        });
        store.storeBuffItem = EngineLoop.BuildAsset(() =>
        {
            GameObject card = new GameObject("MergeStoreBuffItem");
            MergeStoreBuffItem buff = card.AddComponent<MergeStoreBuffItem>();
            buff.btnCoins = Ui("btnCoins", typeof(Button), card.transform, typeof(Text));
            buff.btnCoins.GetComponent<Button>().onClick.AddPersistentListener(buff.BtnBuy);
            return card;
        });
        // The rows sit in the shop's two scroll lists.
        store.scrollCharParent = Make("scrollCharParent", store.transform).transform;
        store.scrollBuffParent = Make("scrollBuffParent", store.transform).transform;

        // The flyer and the popups are hidden until the board shows them.
        foreach (GameObject hidden in new[] { board.ufoObj, board.noMoreCoinsObj, board.bigDropObj, board.storeObj, board.speedUpObj,
            board.newMaxLevelObj, One<MergeUFODrop>().gameObject, One<MergeAuto>().gameObject })
            hidden.SetActive(false);
    }
}
