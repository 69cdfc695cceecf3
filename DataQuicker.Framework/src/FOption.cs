using System;
namespace DataQuicker.Framework
{
	/// <summary>
	/// 表单中控件选项，并在其中标记当前值是否被改变。
	/// </summary>
	[Serializable]
    public class FOption
    {
	    private bool mIsChanged;
        private bool mChecked;
        private string mText;
        private string mValue;

        /// <summary>
        /// 初始化对象实例。
        /// </summary>
        /// <param name="value">选项值。</param>
        /// <param name="text">选项显示内容。</param>
        public FOption(string value,string text)
        {
            // Checked and IsChanged both start false.
            this.mText = text;
            this.mValue = value;
        }

        /// <summary>
        /// 获取选项值。
        /// </summary>
        public string Value { get { return mValue; } }

        /// <summary>
        /// 获取选项显示内容。
        /// </summary>
        public string Text { get { return mText; } }

        /// <summary>
        /// 如果选项为被选中则返回 true ，否则返回 false 。
        /// </summary>
        public bool Checked
		{
			get{ return mChecked; }
			set
			{
                mChecked = value;
                // Every assignment marks the option changed, even one that keeps the same value;
                // only the IsChanged setter clears the flag.
                IsChanged = true;
			}
        }

	    /// <summary>
	    /// 如果选项已被改变则返回 true ，否则返回 false 。
	    /// </summary>
	    protected internal bool IsChanged
	    {
	        get { return mIsChanged; }
	        set { mIsChanged = value; }
	    }

	    /// <summary>
	    /// 设置 option 的取值。
	    /// </summary>
	    /// <param name="value">选项值。</param>
	    protected internal void SetValue(string value)
        {
            // SetValue and SetText leave IsChanged untouched, so only a Checked assignment counts
            // as a change.
            mValue = value;
        }

        /// <summary>
        /// 设置 option 的描述信息。
        /// </summary>
        /// <param name="text">选项显示内容。</param>
        protected internal void SetText(string text)
        {
            mText = text;
        }

        /// <summary>
        /// 判断对象实例与指定对象是否相等。
        /// </summary>
        /// <param name="obj">要判断的 object 实例。</param>
        /// <returns>如果 object 实例与当前选项的值和显示内容相同则返回 true ，否则返回 false 。</returns>
        public override bool Equals(object obj)
        {
            if (obj is FOption)
            {
                FOption op = (FOption) obj;
                // Only text and value take part; two options differing just in checked state or
                // change flag are equal.
                return this.mText == op.mText && this.mValue == op.mValue;
            }
            return false;
        }

        /// <summary>
        /// 获取对象实例的哈希代码。
        /// </summary>
        /// <returns>哈希代码。</returns>
        public override int GetHashCode()
        {
            // Built from the same text and value as Equals, so equal options hash alike.
            return (mText == null ? 0 : mText.GetHashCode()) ^ (mValue == null ? 0 : mValue.GetHashCode());
        }
    }
}
