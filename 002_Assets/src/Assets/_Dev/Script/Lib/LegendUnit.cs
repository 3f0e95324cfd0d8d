// 전설 용병 (도우미): 서버가 주는 A.LegendInfo 를 이 이름으로도 부른다
global using LegendUnit = A.LegendInfo;
