/*
 * Loads background data for battle or world scenes through PatchFileScript.B, using the path
 * prefix BGBattle/ or BGWorld/. The constructor loads the shared common asset once, and the count,
 * template and list accessors read from it, while B(int) loads a preset for an index on each call.
 */
using System;
using UnityEngine;

namespace A
{
    public sealed class PO
    {
        private readonly string pathPrefix;
        private readonly global::BGCommonScript common;

        public PO(bool isBattle)
        {
            string str = "BG{0}/";
            string kind;
            if (isBattle != false)
            {
                kind = "Battle";
            }
            else
            {
                kind = "World";
            }
            this.pathPrefix = System.String.Format(str, kind);
            this.common = global::PatchFileScript.B<global::BGCommonScript>(this.pathPrefix + "common");
        }

        public int B()
        {
            return this.common.count;
        }

        public UnityEngine.GameObject gbc()
        {
            return this.common.template;
        }

        public System.Collections.Generic.IEnumerable<UUB> gbd()
        {
            return this.common.bgs;
        }

        public global::BGPreset B(int index)
        {
            // For example, index 3 on a battle instance loads BGBattle/3; a null load result makes
            // this return null.
            global::BGPresetPtr presetPtr = global::PatchFileScript.B<global::BGPresetPtr>(System.String.Format(this.pathPrefix + "{0}", index));
            if (presetPtr == null)
            {
                return null;
            }
            
            return presetPtr.bgPreset;
        }
    
    }

}
