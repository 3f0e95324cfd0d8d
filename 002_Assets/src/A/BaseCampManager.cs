/*
 * Caches base camp data fetched from the server: the player's own camp, one looked-up camp of
 * another user, the full list, and the last camp changed. It tells registered listeners when any
 * of these changes. Requests go out through QP or KP and return in callbacks that replace or patch
 * these fields, then call Notify, which runs every live listener registered for that event. Adding
 * a point, resetting, or choosing the default camp only changes local state after the server
 * reports success, and then re-fetches what it affected. Each listener is tied to a GameObject and
 * is dropped once that object is gone.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LitJson2;

    public sealed class BaseCampManager : FU
    {
        /// <summary>
        /// GetBaseCampList returns this live instance, so anyone holding it sees the entries
        /// patched in RequestUpdatedBaseCamp and the Clear in LoadAll; other paths replace the
        /// reference instead.
        /// </summary>
        private List<UserBaseCamp> baseCampList;
        private UserBaseCamp myBaseCamp;
        /// <summary>
        /// Set to the caller's object when a point is added, then overwritten with the server's
        /// copy once the re-fetch completes.
        /// </summary>
        private UserBaseCamp lastUpdatedBaseCamp;
        private UserBaseCamp otherBaseCamp;
        public TimeSpan timeSpan;
        /// <summary>
        /// Each entry pairs an event with a handler and an owner; Notify removes entries whose
        /// owner is gone.
        /// </summary>
        private List<Listener> listeners;

        public BaseCampManager()
        {
            this.listeners = new List<Listener>();
            this.baseCampList = new List<UserBaseCamp>();
        }

        public void LoadAll(Action onComplete)
        {
            // Clearing empties the existing list object before the list response replaces the
            // reference in OnGetBaseCampList.
            this.baseCampList.Clear();
            KP loader = new KP();
            loader.D("basecamp/get_basecamp", new Action<string>(this.OnGetMyBaseCamp));
            loader.D("basecamp/get_basecamp_list", new Action<string>(this.OnGetBaseCampList));
            // The success flag is ignored, so onComplete runs whether or not the loads succeeded.
            loader.B(delegate (bool success) {
                onComplete();
            });
        }

        public void RequestMyBaseCamp()
        {
            (new QP("basecamp/get_basecamp")).B(new YO.VO(this.OnGetMyBaseCamp), null);
        }

        /// <summary>
        /// Used by both LoadAll and RequestMyBaseCamp; it replaces the cached camp with the parsed
        /// response and always raises MyBaseCampChanged.
        /// </summary>
        private void OnGetMyBaseCamp(string json)
        {
            UserBaseCamp baseCamp = JsonMapper.ToObject<UserBaseCamp>(json);
            this.myBaseCamp = baseCamp;
            this.Notify(BaseCampEvent.MyBaseCampChanged);
        }

        public UserBaseCamp GetMyBaseCamp()
        {
            return this.myBaseCamp;
        }

        public void RequestBaseCamp(long seq, Action<UserBaseCamp> cb)
        {
            QP query = new QP("basecamp/get_basecamp");
            query.B("target_user_seq", seq);

            // Only a camp belonging to a different user is kept as otherBaseCamp, while the
            // callback receives the result in either case; looking up one's own seq leaves
            // otherBaseCamp unchanged.
            query.B<UserBaseCamp>(delegate (UserBaseCamp result)
            {
                if(this.myBaseCamp.USER_SEQ != seq){
                    this.otherBaseCamp = result;
                }

                cb(result);
            }, 5, null);
        }

        public UserBaseCamp GetOtherBaseCamp()
        {
            return this.otherBaseCamp;
        }

        public void ResetBaseCampPoint(long userBaseCampSeq)
        {
            QP query = new QP("basecamp/reset_basecamp_point");
            query.B("user_base_camp_seq", userBaseCampSeq);
            query.B<VLB>(delegate (VLB result)
            {
                // Nothing local changes unless the server reports success. If the reset camp is
                // the player's own, its level is zeroed in place without a re-fetch. The list is
                // then re-requested with no callback, which replaces the cached list and raises
                // ListChanged.
                if(result.RESULT)
                {
                    if (userBaseCampSeq == this.myBaseCamp.USER_BASE_CAMP_SEQ)
                    {
                        this.myBaseCamp.LEVEL = 0;
                        this.Notify(BaseCampEvent.MyBaseCampChanged);
                    }
                    this.Refresh(RefreshTarget.List);
                    MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
                }
            }, null);
        }

        public void AddBaseCampPoint(UserBaseCamp baseCamp)
        {
            this.AddBaseCampPoint(baseCamp, null);
        }

        public void AddBaseCampPoint(UserBaseCamp baseCamp, Action<UserBaseCamp> callback)
        {
            // Set before the request is sent, so GetLastUpdatedBaseCamp returns the caller's
            // object until the re-fetch finishes.
            this.lastUpdatedBaseCamp = baseCamp;
            QP query = new QP("basecamp/add_basecamp_point");
            query.B("user_base_camp_seq", baseCamp.USER_BASE_CAMP_SEQ);
            query.B("base_camp_idx", baseCamp.BASE_CAMP_IDX);
            query.B(new YO.VO(delegate (string result)
            {
                this.OnAddBaseCampPoint(result, callback);
            }), null);
        }

        private void OnAddBaseCampPoint(string result, Action<UserBaseCamp> callback)
        {
            VLB c;
            c = JsonMapper.ToObject<VLB>(result);
            // On success the response's RESULT_CODE is passed on as the user base camp seq to
            // fetch; on failure nothing happens and the callback is never called.
            if (c.RESULT)
            {
                this.RequestUpdatedBaseCamp(c.RESULT_CODE, callback);
                MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
            }
        }

        private void RequestUpdatedBaseCamp(string userBaseCampSeq, Action<UserBaseCamp> callback)
        {
            // From here on everything depends on the fetched camp, and lastUpdatedBaseCamp moves
            // from the caller's object to this fetched copy.
            this.GetBaseCampBySeq(userBaseCampSeq, delegate (UserBaseCamp updated) {
                this.lastUpdatedBaseCamp = updated;
                // Only LEVEL, INSTALL_COST and ACTIVATE_COST are copied into the first list entry
                // with the same seq; its other fields and the list reference stay as they were.
                foreach (UserBaseCamp item in this.baseCampList)
                {
                    if (item.USER_BASE_CAMP_SEQ == updated.USER_BASE_CAMP_SEQ)
                    {
                        item.LEVEL = updated.LEVEL;
                        item.INSTALL_COST = updated.INSTALL_COST;
                        item.ACTIVATE_COST = updated.ACTIVATE_COST;
                        break;
                    }
                }
                // When the updated camp is the player's own, myBaseCamp is replaced by the fetched
                // object rather than patched, and MyBaseCampChanged fires.
                if (this.lastUpdatedBaseCamp.USER_BASE_CAMP_SEQ == this.myBaseCamp.USER_BASE_CAMP_SEQ)
                {
                    this.myBaseCamp = this.lastUpdatedBaseCamp;
                    this.Notify(BaseCampEvent.MyBaseCampChanged);
                }
                // A callback and the BaseCampUpdated event are exclusive. The one-argument
                // AddBaseCampPoint passes null, so listeners get BaseCampUpdated; a caller that
                // supplies a callback gets the camp directly and no event fires.
                if (callback != null)
                {
                    callback(updated);
                }
                else
                {
                    this.Notify(BaseCampEvent.BaseCampUpdated);
                }
            });
        }

        public UserBaseCamp GetLastUpdatedBaseCamp()
        {
            return this.lastUpdatedBaseCamp;
        }

        public void GetBaseCampBySeq(string userBaseCampSeq, Action<UserBaseCamp> callback)
        {
            QP query = new QP("basecamp/get_basecamp_by_seq");
            query.C("user_base_camp_seq", userBaseCampSeq);
            query.B<UserBaseCamp>(callback, 5, null);
        }

        public void RequestBaseCampList(Action<List<UserBaseCamp>> callback)
        {
            (new QP("basecamp/get_basecamp_list")).B<List<UserBaseCamp>>(delegate (List<UserBaseCamp> result) {
                // With a callback, the cached list and listeners are untouched; only a null
                // callback, as Refresh passes, replaces the cache and raises ListChanged.
                if (callback != null)
                {
                    callback(result);
                }
                else
                {
                    this.baseCampList = result;
                    this.Notify(BaseCampEvent.ListChanged);
                }
            }, 5, null);
        }

        /// <summary>
        /// Unlike RequestBaseCampList, this replaces the cache without notifying listeners; LoadAll
        /// registers it for its batch.
        /// </summary>
        private void OnGetBaseCampList(string json)
        {
            this.baseCampList = JsonMapper.ToObject<List<UserBaseCamp>>(json);
        }

        private void SetBaseCampList(List<UserBaseCamp> list)
        {
           this.baseCampList = list;
        }

        public List<UserBaseCamp> GetBaseCampList()
        {
            return this.baseCampList;
        }

        public void SetDefaultBaseCamp(UserBaseCamp baseCamp)
        {
            this.SetDefaultBaseCamp(baseCamp, false);
        }

        public void SetDefaultBaseCamp(UserBaseCamp baseCamp, bool refresh)
        {
            QP query = new QP("basecamp/set_default_basecamp");
            query.B("user_base_camp_seq", baseCamp.USER_BASE_CAMP_SEQ);
            query.B("base_camp_idx", baseCamp.BASE_CAMP_IDX);
            // The refresh flag is sent as the string Y or N.
            query.C("is_refresh", refresh ? "Y" : "N");
            query.B<VLB>(new Action<VLB>(this.OnSetDefaultBaseCamp), null);
        }

        public void Refresh(RefreshTarget target)
        {
            // The two checks are independent, but a single enum value matches at most one of them.
            if (target == RefreshTarget.List)
            {
                this.RequestBaseCampList(null);
            }
            if (target == RefreshTarget.MyBaseCamp)
            {
                this.RequestMyBaseCamp();
            }
        }

        public void AddListener(BaseCampEvent baseCampEvent, GameObject owner, BaseCampEventHandler callback)
        {
            this.listeners.Add(new Listener { Callback = callback, Event = baseCampEvent, Owner = owner });
        }

        private void Notify(BaseCampEvent baseCampEvent)
        {
            Queue<BaseCampEventHandler> pending = new Queue<BaseCampEventHandler>();
            // One pass does two jobs: it prunes listeners whose owner compares equal to null,
            // which for a Unity GameObject includes a destroyed one, and it queues the matching
            // handlers. Handlers whose owner is gone are dropped without being called.
            int removedCount = this.listeners.RemoveAll(delegate (Listener listener) {
                if (listener.Owner == null)
                {
                    return true;
                }
                if (baseCampEvent == listener.Event)
                {
                    pending.Enqueue(listener.Callback);
                }
                return false;
            });
            // Handlers run only after the pass finishes, so a handler that calls AddListener does
            // not change the list while RemoveAll walks it, and a listener added that way is not
            // called in this round.
            foreach (BaseCampEventHandler handler in pending)
            {
                handler();
            }
        }

        private void OnSetDefaultBaseCamp(VLB result)
        {
            // On success both the player's camp and the list are re-requested as separate calls,
            // each raising its own event when it returns.
            if (result.RESULT)
            {
                this.Refresh(RefreshTarget.MyBaseCamp);
                this.Refresh(RefreshTarget.List);
                MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
            }
        }

        /// <summary>
        /// Holds one registration; Owner is the GameObject whose lifetime bounds it.
        /// </summary>
        private sealed class Listener
        {
            public BaseCampEvent Event;
            public BaseCampEventHandler Callback;
            public GameObject Owner;
        }

        public enum BaseCampEvent
        {
            MyBaseCampChanged,
            BaseCampUpdated,
            ListChanged
        }

        public delegate void BaseCampEventHandler();

        public enum RefreshTarget
        {
            List,
            MyBaseCamp
        }
    }
}
