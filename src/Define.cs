using UnityEngine;

public class Define
{
    public const long reward_gold = 1000;
    public const int show_admob_popup = 15; // 이 숫자 횟수 만큼 이상 사망시 admob 재화용 광고보기 팝업창이 추가됨 
    public const long restart_gold = 300; // 광고를 보고 죽을때마다 추가 비용 
    public const int max_restart_count = 3; // 이 숫자가 최대 횟수. 이 횟수를 넘어
        // 사망시 무조건 게임 오버. 광고를 봐도 소용없다 . 

    public const long achievement_kill_monster = 300;
    public const long achievement_collect_gold = 500;
    public const long achievement_score = 3000;
    public const long achievement_buy_car = 3;
    public const long achievement_buy_user = 3;
    public const long achievement_kill_car = 100;
    public const float min_move_speed = 5.0f;
    /// <summary>
    /// item_add_speed and item_min_speed are percentages of the base speed: 50 adds or removes half
    /// of it.
    /// </summary>
    public const float item_add_speed = 50.0f;
    public const float item_min_speed = 50.0f;
    /// <summary>
    /// Turbo is speed * 1.6 but never below 35, so at the start speed of 18 turbo gives 35 rather
    /// than 28.8.
    /// </summary>
    public const float turbo_mult_speed = 1.6f;
    public const float turbo_min_speed = 35.0f;
    public const int turbo_max_value = 8;
    /// <summary>
    /// 아이템 효과가 유지되는 시간
    /// </summary>
    public const float item_buff_time = 2.0f;
    /// <summary>
    /// 주행거리에 의한 속도 증가 체크
    /// </summary>
    public const long addspeed_check_score = 250;
    /// <summary>
    /// Each time the score passes another 250, speed rises by 0.3. From 18 it takes 60 steps, about
    /// 15000 score, to reach the 36 cap.
    /// </summary>
    public const float addspeed_value = 0.3f;
    public const float addspeed_maxspeed = 36.0f;
    public const float start_speed = 18;    // LV 0 기준 속도 
    public const float maxTurboTime = 5.0f;
    public const float maxTurboTimeAdd_car = 2.0f; // 특정자동차 구매 있을시,,
    public const float appear_start = 0.0f;
    public const float appear_end = 1.0f;
    public const float enemy_move_speed = 1.0f;
}
