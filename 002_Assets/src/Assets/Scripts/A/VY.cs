/*
 * Loads talent and rune lists by giving a KP one handler per key, and indexes them by TALENT_IDX
 * and RUNE_IDX for lookup. The chosen rune index is kept in PlayerPrefs via PlayerPrefsUtil, and
 * changing it notifies listeners registered for SY.B. Each listener is tied to a GameObject and is
 * dropped on the next Notify once that owner compares equal to null.
 */
using LitJson2;
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;
namespace A {
  public sealed class VY : FU {
    public enum SY {
      B = 0
    }

    public delegate void TY();

    private List<TalentInfo> talentList;
    private Dictionary<int, TalentInfo> talentMap;
    private List<RuneInfo> runeList;
    private Dictionary<int, RuneInfo> runeMap;
    /// <summary>
    /// Entries leave this list only inside Notify.
    /// </summary>
    private List<Listener> listeners;
    public VY() {
      this.listeners = new List<Listener>();
    }
    /// <summary>
    /// onComplete runs whatever bool OnLoaded receives; talentMap and runeMap stay null until their
    /// handlers have run, so lookups must wait.
    /// </summary>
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
      // Dead entries are gathered and removed after the loop, because removing from listeners
      // while iterating it would throw.
      List<Listener> b = new List<Listener>();
      foreach (Listener d in this.listeners) {
        // Unity makes a destroyed GameObject compare equal to null, so such listeners are removed
        // rather than called.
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
      this.talentList = JsonMapper.ToObject<List<TalentInfo>>(a);
      this.talentMap = new Dictionary<int, TalentInfo>();
      foreach (TalentInfo c in this.talentList) {
        // If two entries share a TALENT_IDX, the later one wins.
        this.talentMap[c.TALENT_IDX] = c;
      }
    }
    /// <summary>
    /// A missing index is logged and yields null.
    /// </summary>
    public TalentInfo B(int a) {
      if (this.talentMap.ContainsKey(a)) {
        return this.talentMap[a];
      }
      GameLog.Print("NO TALENT  : " + a);
      return null;
    }
    private void OnRuneList(string a) {
      this.runeList = JsonMapper.ToObject<List<RuneInfo>>(a);
      this.runeMap = new Dictionary<int, RuneInfo>();
      foreach (RuneInfo c in this.runeList) {
        this.runeMap[c.RUNE_IDX] = c;
      }
    }
    public List<RuneInfo> B() {
      return this.runeList;
    }
    /// <summary>
    /// Unlike B(int), a missing index throws KeyNotFoundException.
    /// </summary>
    public RuneInfo gjh(int a) {
      return this.runeMap[a];
    }
    public int gjj() {
      int a;
      a = PlayerPrefsUtil.GetInt("MY_RUNE_IDX");
      // A stored 0 is treated as unset and replaced by 1, which is saved, so this never returns 0.
      if (a == 0) {
        PlayerPrefsUtil.SetInt("MY_RUNE_IDX", 1, false);
        a = 1;
      }
      return a;
    }
    public void gji(int a) {
      PlayerPrefsUtil.SetInt("MY_RUNE_IDX", a, false);
      // Saved before Notify so listeners that call gjj see the new index.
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
