// 기지 (베이스캠프) 표의 한 줄 (BASE_CAMP_IDX, NAME, THUMB_SPRITE_NAME...): BaseCampDataMng.GetBaseCampVO 가 주는 A.LMB 를 이 이름으로도 부른다
global using BaseCampInfo = A.LMB;
