// 우편함의 메시지: 서버의 user_resource/message_list 가 주는 A.MailInfo 를 이 이름으로도 부른다
global using MessageDataInfo = A.MailInfo;
