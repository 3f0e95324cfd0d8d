// 도움말 한 줄 ("help_desc" 표): 키, 제목, 설명.
public class Helptip {
	public string HELP_KEY = string.Empty;
	public string TITLE = string.Empty;
	public string DESCRIPTION = string.Empty;
}
