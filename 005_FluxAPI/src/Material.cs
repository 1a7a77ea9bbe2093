/*
 * Wraps a Flux.Material record so callers can read and edit its properties, and exposes static
 * lookups and list management that forward to the Flux material store. Most setters write straight
 * through to Q. Tensile and AltNames also trigger follow-up work in Flux, and BendKFactor converts
 * whole arrays between API and Flux structs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Flux.API
{
    public class Material
    {
        internal readonly Flux.Material Q;

        protected internal Material(Flux.Material q) { Q = q; }

        internal static Material Wrap(Flux.Material q)
        {
            if (q == null)
                return null;
            return new Material(q);
        }

        public override string ToString() => Q.ToString();
        public override int GetHashCode() => Q.GetHashCode();
        public override bool Equals(object obj)
        {
            if (obj is Material wr)
                return wr.Q.Equals(Q);
            return false;
        }

        public int BendAlias { get => Q.BendAlias; set => Q.BendAlias = value; }

        public float Density { get => Q.Density; set => Q.Density = value; }

        public float EModulus { get => Q.EModulus; set => Q.EModulus = value; }

        public int Id => Q.Id;

        public int LaserAlias { get => Q.LaserAlias; set => Q.LaserAlias = value; }

        public string Name { get => Q.Name; set => Q.Name = value; }

        public float SpringbackFactor { get => Q.SpringbackFactor; set => Q.SpringbackFactor = value; }

        public bool Standard => Q.Standard;

        public string DisplayName { get => Q.DisplayName; set => Q.DisplayName = value; }

        public bool Magnetic { get => Q.Magnetic; set => Q.Magnetic = value; }

        public string NCName { get => Q.NCName; set => Q.NCName = value; }

        /// <summary>
        /// A null material passes null to Flux.Material.Add.
        /// </summary>
        public static void Add(Material m)
        {
            Flux.Material.Add(m?.Q);
        }

        public static Material Find(string name, bool strict = false)
        {
            return Wrap(Flux.Material.Find(name, strict));
        }

        public double GetKFactor(double thickness, double radius)
        {
            return Q.GetKFactor(thickness, radius);
        }

        public static Material New()
        {
            return Wrap(Flux.Material.New());
        }

        public static void Remove(Material m)
        {
            Flux.Material.Remove(m?.Q);
        }

        /// <summary>
        /// Same as Find(name, false); a one-argument call binds to this overload.
        /// </summary>
        public static Material Find(string name)
        {
            return Wrap(Flux.Material.Find(name, false));
        }

        public BKFactor[] BendKFactor
        {
            get => Q.BendKFactor.Select(a => new BKFactor(a)).ToArray();
            // Copies each entry into a new Flux array, and assigning null throws from Select.
            set => Q.BendKFactor = value.Select(a => new Flux.Material.BKFactor { KFactor = a.KFactor, RTRatio = a.RTRatio }).ToArray();
        }

        public float Tensile
        {
            get => Q.Tensile;
            set 
            { 
                Q.Tensile = value; 
                // Clears the bend calculator's material cache after each change so it does not use
                // the old tensile value.
                Flux.TBSBendCalc.FlushMatlCache(); 
            }
        }

        public string[] AltNames
        {
            // The getter makes no copy, and edits made in place never reach UpdateAltNames, so
            // assign an array to trigger it.
            get => Q.AltNames;
            set 
            { 
                Q.AltNames = value; 
                // Runs after the assignment so the update sees the new names.
                Q.UpdateAltNames(); 
            }
        }

        /// <summary>
        /// Each read builds a new list of new wrappers.
        /// </summary>
        public static IReadOnlyList<Material> All { get => Flux.Material.All.Select(a => new Material(a)).ToList(); }

        /// <summary>
        /// A plain copy of a Flux BKFactor pair; changing a field does not affect the material
        /// until the array is assigned back through BendKFactor.
        /// </summary>
        public struct BKFactor
        {
            public float RTRatio;

            public float KFactor;

            internal BKFactor(Flux.Material.BKFactor bkFactor)
            {
                RTRatio = bkFactor.RTRatio;
                KFactor = bkFactor.KFactor;
            }
        }
    }
}
