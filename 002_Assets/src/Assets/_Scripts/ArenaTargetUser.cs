/**
 * 아레나(리그)에서 다시 겨룰 상대 (복수 대상).
 **/
public class ArenaTargetUser {
}
