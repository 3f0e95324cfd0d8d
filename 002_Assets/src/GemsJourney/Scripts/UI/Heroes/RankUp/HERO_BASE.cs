// 영웅 표의 한 줄 (HERO_IDX, HERO_NAME, RANK, START_JOB_IDX...): MainDataManager.GetHeroData 가 주는 A.KNB 를 이 이름으로도 부른다
global using HERO_BASE = A.KNB;
