// 사용자 정보 (MainDataManager.getUserData().getUserInfo()): A.UserInfo 를 이 이름으로도 부른다
global using SELECT_INFO_OUT = A.UserInfo;
