/*
 * Builds a tree of UH nodes from GSB parse nodes and applies their child actions to targets. Each
 * UH built from a node creates its children through MK.B, takes a number from a shared counter,
 * and keeps the scene and context. The second constructor shares the source's scene and children
 * but takes a new context. Names resolve through the context first, then the scene. Static U
 * overloads match items against ESB filter flags.
 */
using A;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace A {
    internal sealed class JD {

    }

    public class XG {

    }

    public sealed class YG : XG {

    }

    public abstract class UH : TH {
        /// <summary>
        /// Shared by every UH subclass and incremented before it is read, so the first instance
        /// gets C = 1.
        /// </summary>
        private static int instanceCounter = 0;

        public List<UH> U() {
            return children;
        }

        /// <summary>
        /// Makes one child per entry of node.C(), in order, so the tree is built recursively; a
        /// node with no entries gives an empty list.
        /// </summary>
        private static List<UH> BuildChildren(SM scene, GSB node, LK context) {
            var list = new List<UH>();
            foreach (var parseNode in node.C()) {
                list.Add(MK.B(parseNode, scene, context));
            }

            return list;
        }

        protected UH(SM scene, GSB node, LK context) {
            tb = node;
            instanceCounter++;
            C = instanceCounter;
            sz = scene;
            children = BuildChildren(scene, node, context);
            ta = context;
        }

        protected UH(UH source, LK context) {
            // A UH made this way has no parse node of its own.
            tb = null;
            instanceCounter++;
            C = instanceCounter;
            sz = source.sz;
            // The list is shared, not copied, so changes made through U() on either UH show in
            // both.
            children = source.children;
            ta = context;
        }

        /// <summary>
        /// Applies only children that are KG or EG, with the given target as the first argument to
        /// R.
        /// </summary>
        public void U(TH target, SL settings, NL listener) {
            foreach (var uh in children) {
                if (uh is KG || uh is EG)
                    (uh as QG).R(target, settings, listener);
            }
        }

        // 이 액션의 효과와 이동 (KG, EG) 을 대상에게 한다
        public void U(SL target, NL listener) {
            U(this, target, listener);
        }

        // 자식 액션 (QG) 을 모두 대상에게 한다: 이 액션이 그 트리거다
        public void S(SL target, NL listener) {
            foreach (var uh in children) {
                if (uh is QG)
                    (uh as QG).R(this, target, listener);
            }
        }
        private readonly List<UH> children;
        public readonly LK ta;
        public int C;
        public GSB tb;
        public SM sz;
        /// <summary>
        /// The ZEB gets ResolveResource as its name resolver.
        /// </summary>
        public ZEB U(string name) {
            var jeb = new ZEB(ZKB.B(), name);
            jeb.B(new URB(ResolveResource));
            return jeb;
        }
        private TRB ResolveResource(string name) {
            // Lookup order is the context, then sz.J, then sz.M. The first non-null result wins.
            // If the context misses and there is no scene, the result is null.
            var trb = ta.zo(name);
            if (trb != null) {
                return trb;
            }
            if (sz == null) {
                return null;
            }

            trb = sz.J(name);
            if (trb != null) {
                return trb;
            }

            trb = sz.M(name);
            return trb;
        }

        public static bool U(KF item, ESB filter) {
            // When filter.K is set, an item whose rj is false fails before the other checks run.
            if (filter.K) {
                if (!item.rj) {
                    return false;
                }
            }

            return U(item.rh, item.rg, item.B, filter);
        }
        /// <summary>
        /// Each switch rejects a value whose flag is off; values not listed in a switch pass that
        /// step. For example, mode D with filter.G false returns false before kind is checked.
        /// </summary>
        public static bool U(VTB kind, CUB mode, DUB level, ESB filter) {
            switch (mode) {
                case CUB.D:
                    if (!filter.G) {
                        return false;
                    }

                    break;
                case CUB.B:
                    if (!filter.E) {
                        return false;
                    }

                    break;
            }

            switch (kind) {
                case VTB.B:
                    if (!filter.B) {
                        return false;
                    }

                    break;
                case VTB.C:
                    if (!filter.C) {
                        return false;
                    }

                    break;
                case VTB.D:
                    if (!filter.D) {
                        return false;
                    }

                    break;
            }

            switch (level) {
                case DUB.C:
                    if (!filter.J) {
                        return false;
                    }

                    break;
                case DUB.D:
                    if (!filter.H) {
                        return false;
                    }

                    break;
                case DUB.B:
                    if (!filter.I) {
                        return false;
                    }

                    break;
            }

            return true;
        }
    }
}




public class BGCommonScript : ScriptableObject {
    public UUB[] bgs;
    public GameObject template;
    public int count;
}

public class BGPresetPtr : ScriptableObject {
    public BGPreset bgPreset;
}

namespace A {
    public sealed class VH {
        /// <summary>
        /// Copies four values from source when built; owner is not stored.
        /// </summary>
        public VH(GI owner, OK source) {
            td = source.C();
            B = source.D();
            tc = source.G();
            te = source.B();
        }

        public float B;

        public IEnumerable<UK> tc;
        public readonly NK td;
        public GameObject te;
    }
}
