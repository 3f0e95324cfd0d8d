using LitJson2;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace A {
  public sealed class VY : FU {
    public enum SY {
      B = 0
    }

    public delegate void TY();

    private List<EPB> talentList;
    private Dictionary<int, EPB> talentMap;
    private List<UOB> runeList;
    private Dictionary<int, UOB> runeMap;
    private List<Listener> listeners;
    public VY() {
      this.listeners = new List<Listener>();
    }
    public void B(Action a) {
      KP b;
      LoadClosure c = new LoadClosure();
      c.onComplete = a;
      b = new KP();
      b.C("talent_list", new Action<string>(this.OnTalentList));
      b.C("rune_list", new Action<string>(this.OnRuneList));
      b.B(new Action<bool>(c.OnLoaded));
      return ;
    }
    private void Notify(SY a) {
      List<Listener> b = new List<Listener>();
      foreach (Listener d in this.listeners) {
        if (d.owner == null) {
          b.Add(d);
        } else if (a == d.eventType) {
          d.callback();
        }
      }
      foreach (Listener f in b) {
        this.listeners.Remove(f);
      }
    }
    public void B(SY a, GameObject b, TY c) {
      Listener d = new Listener();
      d.callback = c;
      d.eventType = a;
      d.owner = b;
      this.listeners.Add(d);
      return ;
    }
    private void OnTalentList(string a) {
      this.talentList = JsonMapper.ToObject<List<EPB>>(a);
      this.talentMap = new Dictionary<int, EPB>();
      foreach (EPB c in this.talentList) {
        this.talentMap[c.TALENT_IDX] = c;
      }
    }
    public EPB B(int a) {
      if (this.talentMap.ContainsKey(a)) {
        return this.talentMap[a];
      }
      TO.C("NO TALENT  : " + a);
      return null;
    }
    private void OnRuneList(string a) {
      this.runeList = JsonMapper.ToObject<List<UOB>>(a);
      this.runeMap = new Dictionary<int, UOB>();
      foreach (UOB c in this.runeList) {
        this.runeMap[c.RUNE_IDX] = c;
      }
    }
    public List<UOB> B() {
      return this.runeList;
    }
    public UOB gjh(int a) {
      return this.runeMap[a];
    }
    public int gjj() {
      int a;
      a = CR.gbn("MY_RUNE_IDX");
      if (a == 0) {
        CR.gbq("MY_RUNE_IDX", 1, false);
        a = 1;
      }
      return a;
    }
    public void gji(int a) {
      CR.gbq("MY_RUNE_IDX", a, false);
      this.Notify(SY.B);
    }
    private sealed class Listener {
      public SY eventType;
      public TY callback;
      public GameObject owner;
      public Listener() {
      }
    }
    private sealed class LoadClosure {
      internal Action onComplete;
      public LoadClosure() {
      }
      internal void OnLoaded(bool a) {
        this.onComplete();
        return ;
      }
    }
  }
}
