namespace mmvc.model
{
    /// <summary>
    /// Base for business models; constructors are protected so only subclasses are created.
    /// </summary>
    public abstract class Model
    {
        /* 实现一些业务逻辑 处理业务Model
         * 这里只主张空方法 不同的业务Model自己实现
         * 具体的model终级类打延伸到某个业务中
         */
        protected Model()
        {
        }
    }
}
