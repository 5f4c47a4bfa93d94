/*
 * Sends fixed analytics event names through Platform_Manager.GPGS_FireBaseSendLog, one name per
 * public method. The methods keep no state except the two flags, and Platform_Manager must already
 * be set when any of them is called.
 */
using UnityEngine;

public class FireBase_Manager : MonoBehaviour
{
    public bool _OneStage;              //함께한 유저

    /// <summary>
    /// 광고
    /// </summary>
    public bool _AdPushSelect;          //광고 선택 여부


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 함께한 유저
    /// </summary>
    public void OneDayOneStage()
    {
        // The flag is set just before it is tested, so every call sends the event.
        _OneStage = true;

        if (_OneStage) 
        {
            Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("일별 게임 유저");
        }


    }

    /// <summary>
    /// 신규 유저
    /// </summary>
    public void NewUser()
    {
    }

    /// <summary>
    /// 광고 파트
    /// </summary>
    public void AdPush()
    {
        // Sends the same event name as AdStart, but only on the first call, because nothing here
        // clears the flag.
        if (!_AdPushSelect)
        {
            _AdPushSelect = true;
            Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("광고 시작 횟수");
        }
    }

    /// <summary>
    /// Unlike AdPush, this sends on every call.
    /// </summary>
    public void AdStart()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("광고 시작 횟수");
    }

    public void AdEnd()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("광고 종료 횟수");
    }


    /// <summary>
    /// Each buff method below sends its own fixed event name once per call.
    /// </summary>
    public void AdBuffType01()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("공격력 버프 횟수");
    }

    public void AdBuffType02()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("예산 버프 횟수");
    }
    public void AdBuffType03()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("자동 공격 버프 횟수");
    }
    public void AdBuffType04()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("명령서 버프 횟수");
    }

    public void AdBuffContinue()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("버프 연장 횟수");
    }

    public void AdBuffAirRaid()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("지상전 버프 횟수");
    }

    public void AdBuffSkillReset()
    {
        Platform_Manager._Platform_Manager.GPGS_FireBaseSendLog("스킬 초기화 버프 횟수");
    }
}
