/*
 * Keeps the client's tutorial state: a mode flag, a cached current TutorialInfo, the first-hero
 * list and the last guide stage. Most methods build a QP for a "tutorial/..." path, add int or
 * string parameters and register a response handler. Small closure classes carry the caller's
 * callback and a reference back to this object, so the response string can be parsed and stored
 * here before the caller is invoked. The current tutorial is filled by now_tutorial and
 * next_tutorial responses, has its indices updated after a successful update_tutorial, and is
 * cleared by B(Action) and gjk.
 */
using LitJson2;
using System;
using System.Collections.Generic;
namespace A {
  public sealed class EZ : FU {
    public delegate void WY(VLB result);

    public delegate void XY(TutorialInfo result);

    /// <summary>
    /// Only written by B(bool) and read by B(); nothing else in this class looks at it.
    /// </summary>
    private bool tutorialMode;
    /// <summary>
    /// Null means the next B(XY) call goes to tutorial/now_tutorial instead of answering from
    /// memory.
    /// </summary>
    private TutorialInfo currentTutorial;
    /// <summary>
    /// Stays null until a get_first_hero_list response has been parsed, so gjl returns null before
    /// that.
    /// </summary>
    private List<KNB> firstHeroList;
    /// <summary>
    /// -1 until B(int, string) sets it or a get_last_guide_stage response with RESULT true arrives.
    /// </summary>
    private int lastGuideStage = -1;
    public EZ() {
    }
    public void B(bool a) {
      this.tutorialMode = a;
      return ;
    }
    public bool B() {
      return this.tutorialMode;
    }
    /// <summary>
    /// The cache is cleared before a runs, so any B(XY) call made from a fetches afresh.
    /// </summary>
    public void B(Action a) {
      this.currentTutorial = null;
      a();
      return ;
    }
    /// <summary>
    /// When a tutorial is cached, the callback runs at once with that object; otherwise it runs
    /// later from NowTutorialClosure.OnResponse, after ParseTutorial has stored the parsed result.
    /// </summary>
    public void B(XY a) {
      QP b;
      NowTutorialClosure c = new NowTutorialClosure();
      c.callback = a;
      c.owner = this;
      if (this.currentTutorial == null) {
        b = new QP("tutorial/now_tutorial");
        b.B(new YO.VO(c.OnResponse), null);
        return ;
      }
      c.callback(this.currentTutorial);
      return ;
    }
    /// <summary>
    /// Shared by now_tutorial and next_tutorial responses, so whichever arrives last replaces the
    /// cached tutorial.
    /// </summary>
    private TutorialInfo ParseTutorial(string a) {
      GameLog.Print("data : " + a);
      TutorialInfo b = JsonMapper.ToObject<TutorialInfo>(a);
      this.currentTutorial = b;
      return b;
    }
    public void gjk() {
      this.currentTutorial = null;
      return ;
    }
    public void C(int a, int b, XY c) {
      QP d;
      NextTutorialClosure e = new NextTutorialClosure();
      e.callback = c;
      e.owner = this;
      d = new QP("tutorial/next_tutorial");
      d.B("main_tuto_idx", a);
      d.B("sub_tuto_idx", b);
      d.B(new YO.VO(e.OnResponse), null);
      return ;
    }
    /// <summary>
    /// Does not touch currentTutorial; callers wanting fresh state afterwards must clear it with
    /// gjk or B(Action).
    /// </summary>
    public void B(int a, Action<VLB> b) {
      QP c = new QP("tutorial/end_tutorial");
      c.B("main_tuto_idx", a);
      c.C(b, null);
      return ;
    }
    public void B(int a, int b, WY c) {
      this.ChooseFirstHero(a, b, c);
      return ;
    }
    /// <summary>
    /// The two arguments go out as hero_idx and hero2_idx; the reply is handled by
    /// ParseFirstHeroResult.
    /// </summary>
    private void ChooseFirstHero(int a, int b, WY c) {
      QP d;
      ChooseHeroClosure e = new ChooseHeroClosure();
      e.callback = c;
      e.owner = this;
      d = new QP("tutorial/choose_first_hero");
      d.B("hero_idx", a);
      d.B("hero2_idx", b);
      d.B(new YO.VO(e.OnResponse), null);
      return ;
    }
    private VLB ParseFirstHeroResult(string a) {
      VLB b = JsonMapper.ToObject<VLB>(a);
      // Both battle-manager calls run before ChooseHeroClosure passes the parsed result to the
      // caller.
      MainDataManager.GetBattleManager().B(TBB.GZ.B);
      MainDataManager.GetBattleManager().B(TBB.GZ.C);
      return b;
    }
    /// <summary>
    /// Stores the list in firstHeroList without notifying anyone; B(Action&lt;List&lt;KNB&gt;&gt;)
    /// sends the same request but also hands the list to a callback.
    /// </summary>
    public void C() {
      QP a = new QP("tutorial/get_first_hero_list");
      a.B(new YO.VO(this.OnFirstHeroList), null);
      return ;
    }
    private void OnFirstHeroList(string a) {
      this.firstHeroList = JsonMapper.ToObject<List<KNB>>(a);
      return ;
    }
    public List<KNB> gjl() {
      return this.firstHeroList;
    }
    public void B(Action<List<KNB>> a) {
      QP b;
      HeroListClosure c = new HeroListClosure();
      c.callback = a;
      c.owner = this;
      b = new QP("tutorial/get_first_hero_list");
      b.B(new YO.VO(c.OnResponse), null);
      return ;
    }
    public void B(string a, Action<VLB> b) {
      QP c = new QP("tutorial/update_user_name");
      c.C("user_name", a);
      c.C(b, null);
      return ;
    }
    public void B(Action<VLB> a) {
      QP b = new QP("tutorial/first_grow");
      b.C(a, null);
      return ;
    }
    public void C(Action<VLB> a) {
      QP b = new QP("tutorial/send_first_gift");
      b.C(a, null);
      return ;
    }
    public void D(Action<VLB> a) {
      QP b = new QP("tutorial/send_team_mate");
      b.C(a, null);
      return ;
    }
    /// <summary>
    /// The indices are kept on the closure so its handler can copy them into the cached tutorial
    /// once the server accepts the update.
    /// </summary>
    public void C(int a, int b, string c, Action<VLB> d) {
      QP e;
      UpdateTutorialClosure f = new UpdateTutorialClosure();
      f.mainIdx = a;
      f.subIdx = b;
      f.callback = d;
      f.owner = this;
      e = new QP("tutorial/update_tutorial");
      e.B("main_tuto_idx", f.mainIdx);
      e.B("sub_tuto_idx", f.subIdx);
      e.C("status", c);
      e.B(new YO.VO(f.OnResponse), null);
      return ;
    }
    public void D(string a, Action<VLB> b) {
      QP c = new QP("tutorial/send_unit_for_quest");
      c.C("req_key", a);
      c.C(b, null);
      return ;
    }
    public void B(int a, string b) {
      // Set before the request and its result is dropped through IgnoreResult, so gjm returns the
      // new stage even if the request fails.
      this.lastGuideStage = a;
      QP c = new QP("tutorial/set_last_guide_stage");
      c.B("stage_seq", a);
      c.C("guide", b);
      c.C(new Action<VLB>(EZ.IgnoreResult), null);
      return ;
    }
    public void B(Action<int> a) {
      QP b;
      GuideStageClosure c = new GuideStageClosure();
      c.callback = a;
      c.owner = this;
      b = new QP("tutorial/get_last_guide_stage");
      // The callback always receives lastGuideStage, which keeps its previous value, initially -1,
      // when the response has RESULT false.
      b.C<VLB>(new Action<VLB>(c.OnResponse), null);
      return ;
    }
    public int gjm() {
      return this.lastGuideStage;
    }
    private static void IgnoreResult(VLB a) {
      return ;
    }
    private sealed class NowTutorialClosure {
      internal XY callback;
      internal EZ owner;
      public NowTutorialClosure() {
      }
      internal void OnResponse(string a) {
        this.callback(this.owner.ParseTutorial(a));
        return ;
      }
    }
    private sealed class NextTutorialClosure {
      internal XY callback;
      internal EZ owner;
      public NextTutorialClosure() {
      }
      internal void OnResponse(string a) {
        this.callback(this.owner.ParseTutorial(a));
        return ;
      }
    }
    private sealed class ChooseHeroClosure {
      internal WY callback;
      internal EZ owner;
      public ChooseHeroClosure() {
      }
      internal void OnResponse(string a) {
        this.callback(this.owner.ParseFirstHeroResult(a));
        return ;
      }
    }
    private sealed class HeroListClosure {
      internal Action<List<KNB>> callback;
      internal EZ owner;
      public HeroListClosure() {
      }
      internal void OnResponse(string a) {
        // Fills firstHeroList first, then passes that same list to the caller.
        this.owner.OnFirstHeroList(a);
        this.callback(this.owner.firstHeroList);
        return ;
      }
    }
    private sealed class UpdateTutorialClosure {
      internal int mainIdx;
      internal int subIdx;
      internal Action<VLB> callback;
      internal EZ owner;
      public UpdateTutorialClosure() {
      }
      internal void OnResponse(string a) {
        VLB b = JsonMapper.ToObject<VLB>(a);
        // The cache is updated only on success and when a tutorial is cached; for example, an
        // update with mainIdx 3 and subIdx 2 sets MAIN_TUTO_IDX 3 and SUB_TUTO_IDX 2 without a
        // refetch. The callback gets the result either way.
        if (b.RESULT && this.owner.currentTutorial != null) {
          this.owner.currentTutorial.MAIN_TUTO_IDX = this.mainIdx;
          this.owner.currentTutorial.SUB_TUTO_IDX = this.subIdx;
        }
        this.callback(b);
        return ;
      }
    }
    private sealed class GuideStageClosure {
      internal Action<int> callback;
      internal EZ owner;
      public GuideStageClosure() {
      }
      internal void OnResponse(VLB a) {
        if (a.RESULT) {
          // For RESULT true with INT_VALUE 5, the field and the callback both get 5; for RESULT
          // false, the callback gets the prior value.
          this.owner.lastGuideStage = a.INT_VALUE;
        }
        this.callback(this.owner.lastGuideStage);
        return ;
      }
    }
  }
}
