/*
 * Queues central messages in arrival order, each a text number, an optional callback and an
 * IsHappy flag. ShowCentralMsg appends an entry and opens the central message UI if it is not
 * already visible. PopCurrentMsg takes entries from the front, and ShowNext reopens the UI only
 * while entries remain.
 */
using UnityEngine;
using System.Collections.Generic;
using WelbeTec.DesignPattern;

public class CentralMsgSys : Singleton<CentralMsgSys>
{
    List<sCentralMsgContent> mCentralMsgContentList = new List<sCentralMsgContent>();

    protected override void Init()
    {
        mCentralMsgContentList.Clear();
    }
    //使用前請先初始化
    public void ShowCentralMsg(uint textNo,bool isHappy = true)
    {
        ShowCentralMsg(textNo, null, isHappy);
    }

    public void ShowCentralMsg(uint textNo, System.Action act, bool isHappy = true)
    {        
        sCentralMsgContent centralMsgContent = new sCentralMsgContent(true);        
        centralMsgContent.TextNo = textNo;
        centralMsgContent.Act = act;
        centralMsgContent.IsHappy = isHappy;
        mCentralMsgContentList.Add(centralMsgContent);
        
        // While the UI is already visible the new entry just waits in the queue, so a showing
        // message is not interrupted.
        if (!MonoSingleton<UIManager>.Inst.IsUIVisible((int)eUIID.CentralMsgUI))
        {
            MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.CentralMsgUI);
        }
    }

    public bool PopCurrentMsg(out sCentralMsgContent data)
    {
        if (mCentralMsgContentList.Count == 0)
        {
            // On an empty queue, data is a default struct, so callers must check the returned bool
            // before using it.
            data = new sCentralMsgContent();
            return false;
        }
        // Index 0 is the oldest entry, so messages come out first in, first out.
        data = mCentralMsgContentList[0];
        mCentralMsgContentList.RemoveAt(0);
        return true;
    }

    public void ShowNext()
    {
        if (mCentralMsgContentList.Count == 0) return;
        MonoSingleton<UIManager>.Inst.OpenUI((int)eUIID.CentralMsgUI);
    }
}
