/*
 * Shows one handbook comment as a list row and lets the player recommend it. setComment copies the
 * comment's author, level, text, recommend count and recommended state into the labels. recommend
 * stops early when the comment is already recommended. Otherwise it calls the handbook manager,
 * and on success it raises the count, marks the comment, redraws the row through setComment, and
 * asks an open HandbookController to re-check its best comment.
 */
using UnityEngine;

public class HandbookCommentSlotController : MonoBehaviour {
	public UILabel NameLabel;
	public UILabel LevelLabel;
	public UILabel CommentLabel;
	public UILabel RecommendLabel;
	public GameObject RecommendButton;
	public UILabel RecommendButtonLabel;
	
	A.INB.HNB comment;
	
	public void setComment(A.INB.HNB cmt) {
		comment			= cmt;
		NameLabel.text	= comment.USER_NAME;
		LevelLabel.text	= string.Format("Lv{0}", comment.ACCOUNT_LV);
		CommentLabel.text	= comment.COMMENT;
		// The n0 format adds group separators and drops decimals, so 12345 shows as 12,345.
		RecommendLabel.text = comment.RCMD_CNT.ToString("n0");
		RecommendButtonLabel.text = comment.DID_RCMD ? MainDataManager.instance.paragraphData.GetParagraphByGuid("U9hdXkEB", "추천됨") : MainDataManager.instance.paragraphData.GetParagraphByGuid("uUp67cQo", "추천");
	}
	
	void recommend() {
		if(comment.DID_RCMD) {
			MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("c6qJtoVH", "이미 추천한 항목입니다."));
			return;
		}
		
		MainDataManager.GetHandbookManager().B("COMMENT", comment.CMT_SEQ, delegate (A.VLB r) {
			if(r.RESULT) {
				comment.RCMD_CNT++;
				comment.DID_RCMD	= true;
				setComment(comment);
				
				MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("Nt4EuUHl", "추천 되었습니다."));
				
				// 영웅도감 팝업 체크
				GameObject handbookLayer	= GameObject.Find("Popup_handbookLayer");
				if(handbookLayer != null) {
					HandbookController hc	= handbookLayer.GetComponent<HandbookController>();
					if(hc != null) {
						hc.compareToBest(comment);
					}
				}
			}
			else {
				MainViewController.ToastAlert(MainDataManager.instance.paragraphData.GetParagraphByGuid("M9qWTAZG", "추천 중 문제가 있었습니다."));
			}
		});
	}
}
