// 유저의 기지 (BASE_CAMP_IDX, LEVEL...): BaseCampManager 가 주는 A.UserBaseCamp 를 이 이름으로도 부른다
global using UserBaseCampInfo = A.UserBaseCamp;
