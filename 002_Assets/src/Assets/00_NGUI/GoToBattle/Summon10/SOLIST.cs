// 뽑기 결과 하나 (REWARD_TYPE, REWARD_VALUE, REWARD_CNT, REWARD_RANK): A.RankRewardResult 를 이 이름으로도 부른다
global using SOLIST = A.RankRewardResult;
