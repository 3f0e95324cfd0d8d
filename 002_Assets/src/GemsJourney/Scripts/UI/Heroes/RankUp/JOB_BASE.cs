// 직업 표의 한 줄 (JOB_IDX, NEXT_JOB_1..3, OPEN_YN, TIER...): 캐릭터 관리자 (GetCharManager().gey) 가 주는 A.SNB 를 이 이름으로도 부른다
global using JOB_BASE = A.SNB;
