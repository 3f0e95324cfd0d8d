// 친구 (추천, 검색, 신청한 유저): 서버의 friend/* 가 주는 A.ANB 를 이 이름으로도 부른다
global using FriendDataInfo = A.ANB;
