/*
 * Adds a dynamic-content flag to objects that carry attributes. Words and inlines set it when
 * their output depends on later layout, and tests such as willAnyContentFitIn read it back.
 */
using System;
using xslfo.renderer;
using xslfo.constants;
namespace xslfo.logical
{
abstract class ObjectWithContent : ObjectWithAttributes, ICloneable
{
    #region Constructors

    public ObjectWithContent(RenderingContext rc) : base(rc)
    {
    }
    #endregion

    #region Public methods

    public virtual bool getHasDynamicContent()
    {
        return _objectHasDynamicContent;
    }
        public virtual void setHasDynamicContent(bool value)
        {
            _objectHasDynamicContent = value;
        }
        public override object Clone()
        {
            ObjectWithContent clone=(ObjectWithContent)base.Clone();
            return clone;
        }


        #endregion

        #region Fields

        /// <summary>
        /// False unless a subclass or caller sets it.
        /// </summary>
        private bool _objectHasDynamicContent;

        #endregion

    }
}
