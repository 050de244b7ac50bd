/*
 * Base for shorthand expanders. Subclasses break a specified value into parts and call
 * setAttributeIfNotAlreadySet for each target attribute id. A value is written only when the
 * container lacks that id or its existing property reports createdByLowerPrecisionLevel for the
 * precision in effect. New properties come from the rendering context's factory and are tagged
 * with that precision. overridePrecisionLevel makes one level replace every level subclasses pass,
 * until restorePrecisionLevel clears it.
 */
using System;
using ibex4.logical;
using ibex4.renderer;
namespace ibex4.properties.shorthand {
    internal abstract class ShortHandPropertyExpander {
        private short _overridePrecisionLevel;
        private bool _precisionLevelIsOverridden;
        public abstract String getName();
        public abstract void createRealProperties(RenderingContext rc,ObjectWithAttributes container,String specified);
        /// <summary>
        /// Writes value under relativeId and, when absoluteId is non-zero, under absoluteId too,
        /// with the same precision. Each id is checked separately, so one may be written while the
        /// other is kept.
        /// </summary>
        protected void setAttributeIfNotAlreadySet(RenderingContext rc,ObjectWithAttributes container,short relativeId,short absoluteId,String value,short precisionLevel) {
            setAttributeIfNotAlreadySet(rc,container,relativeId,value,precisionLevel);
            if (absoluteId!=0) {
                setAttributeIfNotAlreadySet(rc,container,absoluteId,value,precisionLevel);
            }
        }
        /// <summary>
        /// A null value or container does nothing, which lets callers pass parser results straight
        /// through.
        /// </summary>
        protected void setAttributeIfNotAlreadySet(RenderingContext rc,ObjectWithAttributes container,short id,String value,short precisionLevel) {
            if (value==null||container==null) {
                return;
            }
            short precision=precisionLevel;
            // While an override is in force, the subclass's precisionLevel argument is ignored.
            if (_precisionLevelIsOverridden) {
                precision=_overridePrecisionLevel;
            }
            var set=false;
            if (!container.getHasProperty(id)) {
                set=true;
            } else {
                var p=container.get(id);
                // An existing property is replaced only when it was created at a lower precision
                // level than the one in effect. Otherwise the earlier value wins.
                if (p.createdByLowerPrecisionLevel(precision)) {
                    set=true;
                }
            }
            if (set) {
                var property=rc.getFactory().make((short)id,value,(int)precision);
                // If the factory returns null for this id and value, nothing is added and the
                // existing property, if any, stays.
                if (property!=null) {
                    property.setCreatedByShorthandLevel(precision);
                    container.addProperty((short)id,property);
                }
            }
        }

        /// <summary>
        /// The override lasts on this instance across every later call until restorePrecisionLevel.
        /// </summary>
        public void overridePrecisionLevel(short newlevel) {
            _overridePrecisionLevel=newlevel;
            _precisionLevelIsOverridden=true;
        }

        public void restorePrecisionLevel() {
            _precisionLevelIsOverridden=false;
        }
    }
}
