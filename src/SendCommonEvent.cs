/*
 * Passes a sound or music switch to every subscriber; when no one has subscribed, sending does
 * nothing.
 */
using System;

/// <summary> 通用事件 设置改变时通知所有监听者 </summary>
public class SendCommonEvent
{
    public static SendCommonEvent Instance = new SendCommonEvent();

    public event Action<OpenCloseSettign> UpdateUILanguageEvent;

    public void Send_UpdateUILanguageEvent(OpenCloseSettign flag)
    {
        if (UpdateUILanguageEvent != null)
        {
            UpdateUILanguageEvent(flag);
        }
    }
}
