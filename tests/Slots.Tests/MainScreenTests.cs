using SlotsProto;
using UnityEngine;
using Xunit;
using static Slots.Tests.GameRun;

namespace Slots.Tests
{
    /// <summary>kitchen, storage, settings, shop, ads, help, sign-in and the rest, through the scene Player builds
    /// (a new player has 2 flour and 1 egg: one bread)</summary>
    public class MainScreenTests
    {
        const string cm_kitchen = "UIManager/m_kinchenUI/";
        const string cm_bread = cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_0/";
        const string cm_make = cm_kitchen + "m_makeRoot/";

        [Fact]
        public void KitchenListsTheGoodsAndMakesBread()
        {
            using (GameRun run = new GameRun(s => s.m_fireCdSec = 2))
            {
                run.UntilMainScreen();
                Click("UIManager/m_mainUI/m_openKitchenBtn");
                Until(() => Active("UIManager/m_kinchenUI") && !Active("UIManager/m_loadingUI"));
                Assert.Equal("1/1", Text(cm_kitchen + "m_goodsRoot/m_pageShowText"));
                Assert.Equal("Bread", Text(cm_bread + "m_nameText"));
                Assert.Equal("150", Text(cm_bread + "m_unlockObj/m_priceText"));
                Assert.False(Active(cm_bread + "m_unlockObj/m_elmCountsObj"));
                Assert.Equal("2", Text(cm_kitchen + "m_goodsRoot/m_pageParentObj/Page_0/Item_1/m_lockObj/m_lockLevelText"));

                Click(cm_bread + "m_openMakeBtn");
                Assert.Equal("<color=green>2</color>/2", Text(cm_make + "Material_0/m_countText"));
                Assert.Equal("<color=green>1</color>/1", Text(cm_make + "Material_1/m_countText"));
                Assert.Equal("<color=green>10</color>/1", Text(cm_make + "Material_2/m_countText"));
                Click(cm_make + "m_makeBtn");
                // UpdateFirePoint shows the spent fire point and the time to the next one
                Until(() => Text(cm_kitchen + "m_fireRemainText") == "9craftsleft" && Text(cm_kitchen + "m_timeText").StartsWith("00:"));
                Until(() => Text(cm_make + "Material_0/m_countText") == "<color=red>0</color>/2");
                Until(() => Text(cm_bread + "m_unlockObj/m_elmCountsObj/m_countText") == "1");

                Click(cm_make + "m_closeMakeUIBtn");
                Click(cm_kitchen + "m_closeBtn");
                Until(() => !Active("UIManager/m_kinchenUI") && Active("UIManager/m_mainUI"));
            }
        }
    }
}
