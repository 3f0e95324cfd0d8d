// 유저의 재화와 리그 정보 (GOLD, TICKET, HONOR, LEAGUE_IDX...): MEB.gmp 와 친구의 friend/resource 가 주는 A.UserInfo 를 이 이름으로도 부른다
global using UserResourceInfo = A.UserInfo;
