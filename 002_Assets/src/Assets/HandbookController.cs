/*
 * Drives the hero handbook popup for one target type and key. It shows the hero, its recommend
 * count, the best comment and a paged list of the other comments. It also lets the player
 * recommend the target or the best comment, and post a comment. setTarget stores the target and
 * starts the first load. Every load after that, from paging in OnDragFinished, the refresh after
 * posting, or compareToBest, returns through setHandbook, which rebuilds the view. handbook,
 * bestComment and cur_page are shared state between those callbacks and the player actions.
 */
using UnityEngine;
using A;

public class HandbookController : MonoBehaviour {
	public UISprite TargetThumbSprite;
	public UISprite FrameSprite;
	public UISprite TargetJobIcon;
	public UILabel TargetJobLabel;
	public UILabel TargetNameLabel;
	public UILabel RecommendCountLabel;
	public GameObject RecommendButton;
	public UILabel RecommendButtonLabel;
	public GameObject CommentLayer;
	public GameObject NoCommentLayer;
	public UILabel CommentInputLabel;
	public UIGrid CommentGrid;
	public GameObject CommentPrefab;
	public UILabel CommentCountLabel;
	public UILabel BestCommentUserLabel;
	public UILabel BestCommentLevelLabel;
	public UILabel BestCommentContentLabel;
	public UILabel BestCommentRecommentCountLabel;
	public GameObject BestCommentRecommendButton;
	public UILabel BestCommentRecommendButtonLabel;
	
	/// <summary>
	/// Upper limit on the trimmed comment length in characters. It is also written into the input
	/// prompt and into the too-long warning.
	/// </summary>
	static int MAX_COMMENT_LENGTH = 70;
	
	private string	target_type		= string.Empty;
	private int		target_key		= 0;
	
	private INB handbook;
	
	/// <summary>
	/// The 1-based page currently shown. OnDragFinished moves it, and compareToBest reloads the
	/// same page.
	/// </summary>
	private int		cur_page		= 1;
	private int		page_size		= 50;
	
	private UIDraggablePanel dragPanel;
	
	private INB.HNB bestComment;
	
	void Start() {
		if(CommentGrid != null) {
			// The draggable panel must be the grid's direct parent. Without that panel, no drag
			// callback is set and paging never happens.
			dragPanel	= CommentGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
			if(dragPanel != null) {
				dragPanel.onDragFinished	= OnDragFinished;
			}
		}
	}
	
	void OnEnable() {
		// The prompt doubles as the input's default text. comment() compares against this same
		// string so that an untouched field counts as empty.
		CommentInputLabel.text	= MainDataManager.instance.paragraphData.GetParagraphByGuid("wxqvENHe", "영웅에 대한 의견을 남겨 주세요(_MAX_LENGTH_자)").Replace("_MAX_LENGTH_", MAX_COMMENT_LENGTH.ToString());
		UIInput input	= CommentInputLabel.transform.parent.GetComponent<UIInput>();
		if(input != null) {
			input.defaultText	= CommentInputLabel.text;
		}
	}
	
	void OnDragFinished() {
		// A positive y beyond half a cell height is taken as an overscroll at the top and loads
		// the previous page. A negative y beyond it is taken as an overscroll at the bottom and
		// loads the next page.
		Vector3 constraint	= dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		
		// up check
		if(constraint.y > CommentGrid.GetComponent<UIGrid>().cellHeight / 2f) {
			// get pre page
			if(cur_page > 1) {
				MainDataManager.GetHandbookManager().B(target_type, target_key, cur_page - 1, setHandbook);
				cur_page--;
			}
		}
		// down check
		else if(constraint.y < (CommentGrid.GetComponent<UIGrid>().cellHeight / 2f) * -1f) {
			// get next page
			if(handbook.COMMENT_CNT > (cur_page * page_size)) {
				MainDataManager.GetHandbookManager().B(target_type, target_key, cur_page + 1, setHandbook);
				cur_page++;
			}
		}
	}
	
	public void setTarget(string type, int key) {
		target_type		= type;
		target_key		= key;
		MainDataManager.GetHandbookManager().B(target_type, target_key, setHandbook);
	}
	
	void setHandbook(INB hd) {
		// A record without a target type or key is ignored, so the previous handbook and display
		// stay as they were.
		if(hd.TARGET_TYPE == string.Empty || hd.TARGET_KEY == 0) {
			return;
		}
		
		handbook						= hd;
		
		setHeroInfo(hd.TARGET_KEY);
		
		RecommendCountLabel.text		= hd.RCMD_CNT.ToString("n0");
		RecommendButtonLabel.text		= hd.DID_RCMD ? MainDataManager.instance.paragraphData.GetParagraphByGuid("U9hdXkEB", "추천됨") : MainDataManager.instance.paragraphData.GetParagraphByGuid("0fLJ2cNn", "영웅추천");
		
		NoCommentLayer.SetActive(hd.COMMENT_LIST.Count == 0);
		CommentLayer.SetActive(hd.COMMENT_LIST.Count > 0);
		
		CommentCountLabel.text			= MainDataManager.instance.paragraphData.GetParagraphByGuid("F82M8l9m", "총 의견 수 - _CNT_건").Replace("_CNT_", hd.COMMENT_CNT.ToString("n0"));
		
		if(hd.COMMENT_LIST.Count > 0) {
			// Old rows are destroyed first, so each load replaces the grid instead of appending to
			// it.
			NGUITools.DestroyChildren(CommentGrid.transform);

			int cnt	= 0;
			foreach(INB.HNB cmt in hd.COMMENT_LIST) {
				// The best comment goes only to its own area. It takes no grid row and no row
				// number.
				if(cmt.IS_BEST) {
					setBestComment(cmt);
					continue;
				}
				GameObject ins		= (GameObject) Instantiate(CommentPrefab);
				ins.transform.parent	= CommentGrid.transform;
				ins.transform.localScale	= new Vector3(1f, 1f, 1f);
				ins.transform.localPosition	= new Vector3(1f, 1f, -10f);
				
				ins.GetComponent<HandbookCommentSlotController>().setComment(cmt);
				// Zero-padded names keep name order equal to insertion order; for example, the
				// eleventh row is COMMENT_010.
				ins.name				= "COMMENT_" + cnt.ToString("000");
				cnt++;
			}
			CommentGrid.Reposition();
		}
	}
	
	void setBestComment(INB.HNB cmt) {
		bestComment						= cmt;
		BestCommentUserLabel.text		= cmt.USER_NAME;
		BestCommentLevelLabel.text		= string.Format("Lv{0}", cmt.ACCOUNT_LV.ToString());
		BestCommentContentLabel.text	= cmt.COMMENT;
		BestCommentRecommentCountLabel.text	= cmt.RCMD_CNT.ToString("n0");
		BestCommentRecommendButtonLabel.text	= cmt.DID_RCMD ? MainDataManager.instance.paragraphData.GetParagraphByGuid("U9hdXkEB", "추천됨") : MainDataManager.instance.paragraphData.GetParagraphByGuid("uUp67cQo", "추천");
	}
	
	void setHeroInfo(int hero_idx) {
		var hero	= MainDataManager.instance.GetHeroData(hero_idx);
		
		if(FrameSprite != null) {
			SR.C(FrameSprite, hero);
		}
		
		if(TargetThumbSprite != null) {
			TargetThumbSprite.spriteName	= hero.HeroSpriteName;
		}
		
		if(TargetJobIcon != null) {
			A.KR.B(TargetJobIcon, hero.JobType);
		}
		
		if(TargetJobLabel != null) {
			TargetJobLabel.text	= hero.JobName;
		}
		
		if(TargetNameLabel != null) {
			TargetNameLabel.text = hero.HERO_NAME;
		}
	}
	
	/// <summary>
	/// The already-recommended check uses local state. On success the count and flag are updated in
	/// place, without reloading.
	/// </summary>
	void recommend() {
		if(target_type != string.Empty && target_key != 0) {
			if(handbook.DID_RCMD) {
				MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("c6qJtoVH", "이미 추천한 항목입니다."));
				return;
			}
			MainDataManager.GetHandbookManager().B(target_type, target_key, delegate (VLB r) {
				if(r.RESULT) {
					handbook.RCMD_CNT++;
					handbook.DID_RCMD	= true;
					RecommendCountLabel.text = handbook.RCMD_CNT.ToString("n0");
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("Nt4EuUHl", "추천 되었습니다."));
				}
				else {
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("M9qWTAZG", "추천 중 문제가 있었습니다."));
				}
			});
		}
	}
	
	void comment() {
		string cmt	= CommentInputLabel.text.Trim();
		// The prompt text counts as empty, because the label holds it whenever nothing has been
		// typed.
		if(cmt == string.Empty || cmt == MainDataManager.instance.paragraphData.GetParagraphByGuid("wxqvENHe", "영웅에 대한 의견을 남겨 주세요(_MAX_LENGTH_자)").Replace("_MAX_LENGTH_", MAX_COMMENT_LENGTH.ToString())) {
			MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("MLB5NElj", "내용을 입력해 주세요."));
			return;
		}
		
		// This counts UTF-16 characters, so 70 characters of any script pass and 71 fail.
		if(cmt.Length > MAX_COMMENT_LENGTH) {
			MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("2m6kmWHc", "의견은 _MAX_LENGTH_자 이내로 남겨주세요.").Replace("_MAX_LENGTH_", MAX_COMMENT_LENGTH.ToString()));
			return;
		}
		
		// Prohibited words are masked with the box character after the length check and before
		// sending.
		cmt	= A.NiceWordFilter.ReplaceProhibiteWords(cmt, "□");

		if(target_type != string.Empty && target_key != 0) {
			MainDataManager.GetHandbookManager().B(target_type, target_key, cmt, delegate (VLB r) {
				if(r.RESULT) {
					CommentInputLabel.text	= MainDataManager.instance.paragraphData.GetParagraphByGuid("wxqvENHe", "영웅에 대한 의견을 남겨 주세요(_MAX_LENGTH_자)").Replace("_MAX_LENGTH_", MAX_COMMENT_LENGTH.ToString());
					
					// 업데이트 요청
					MainDataManager.GetHandbookManager().B(target_type, target_key, setHandbook);
						
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("82ikB8Ux", "의견을 남겼습니다."));
				}
				else {
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("2D7jxzcD", "의견을 남기는 도중 문제가 있었습니다."));
				}
			});
		}
	}
	
	/// <summary>
	/// Works like a row's recommend, but for bestComment. It does nothing until a load has supplied
	/// a best comment.
	/// </summary>
	void recommendBestComment() {
		if(bestComment != null) {
			if(bestComment.DID_RCMD) {
				MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("c6qJtoVH", "이미 추천한 항목입니다."));
				return;
			}
			
			MainDataManager.GetHandbookManager().B("COMMENT", bestComment.CMT_SEQ, delegate (VLB r) {
				if(r.RESULT) {
					bestComment.RCMD_CNT++;
					bestComment.DID_RCMD	= true;
					setBestComment(bestComment);
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("Nt4EuUHl", "추천 되었습니다."));
				}
				else {
					MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("M9qWTAZG", "추천 중 문제가 있었습니다."));
				}
			});
		}
	}
	
	int GetStringLength(string s) {
	    int len = 0;
	
	    foreach(char c in s) {
	        if(c < 128) {
	            len++;
	        }
	        else {
	            len += 2;
	        }
	    }
	    return len;
	}
	
	void closePopup() {
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Called by a comment row after its recommendation succeeds. It reloads the current page
	/// unless the row is the best comment itself, the best comment has more recommendations, or the
	/// counts tie and the best comment's C_AT is greater. With no best comment it always reloads.
	/// </summary>
	public void compareToBest(INB.HNB comment) {
		if(bestComment != null && bestComment.CMT_SEQ == comment.CMT_SEQ) {
			return;
		}
		
		if(bestComment != null && bestComment.RCMD_CNT > comment.RCMD_CNT) {
			return;
		}
		if(bestComment != null && bestComment.RCMD_CNT == comment.RCMD_CNT) {
			if(bestComment.C_AT > comment.C_AT) {
				return;
			}
		}
		
		MainDataManager.GetHandbookManager().B(target_type, target_key, cur_page, setHandbook);
	}

}
