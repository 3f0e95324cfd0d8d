// 로비의 서버 응답 (RESULT, RESULT_CODE, RESULT_MSG): A.VLB 를 이 이름으로도 부른다
global using LobbyNetWorkRet = A.VLB;
