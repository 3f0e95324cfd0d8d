// 초대받은 길드 정보: 서버의 guild/invite_guild_list 가 주는 A.ENB 를 이 이름으로도 부른다
global using InviteGuild = A.ENB;
