/*
 * Base for stacking stores over an IPlayerPrefs. Each subclass implements every key, delete, save,
 * set and get operation and decides how the call reaches the wrapped store.
 */
using System.Security.Cryptography;

namespace SYMETRO.SaveX
{
    public abstract class AbstractSaveXDecorator : IPlayerPrefs
    {
        /// <summary>
        /// The wrapped store. Only the constructor sets it, so a decorator stays bound to one store
        /// for its lifetime.
        /// </summary>
        protected IPlayerPrefs input { get; private set; }


        /// <summary>
        /// Decorators can wrap other decorators, since the base itself implements IPlayerPrefs.
        /// </summary>
        public AbstractSaveXDecorator(IPlayerPrefs input)
        {
            this.input = input;
        }


        public abstract bool HasKey(string key);

        public abstract void DeleteKey(string key);

        public abstract void DeleteAll();

        public abstract void Save();


        public abstract void SetInt(string key, int val);

        public abstract void SetLong(string key, long val);

        public abstract void SetString(string key, string val);

        public abstract void SetFloat(string key, float val);


        public abstract int GetInt(string key, int defaultValue = 0);

        public abstract long GetLong(string key, long defaultValue = 0L);

        public abstract string GetString(string key, string defaultValue = "");

        public abstract float GetFloat(string key, float defaultValue = 0.0f);
    }
}
