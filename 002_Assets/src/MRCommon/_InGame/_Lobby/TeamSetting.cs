// 로비에 세울 팀의 설정 (WorldMap2.teamSetting)
public class TeamSetting
{
}
