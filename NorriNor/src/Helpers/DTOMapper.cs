/*
 * Copies values from any object into a new TTarget by reflection: for each public source property,
 * the first target property with the same case-sensitive name is set to the source value. Other
 * target properties keep their default values.
 */
using System.Reflection;

namespace NorriNor.Helpers
{
    public static class DTOMapper
    {
        /// <summary>
        /// A null source returns default(TTarget), which is null for class types. Property types
        /// are not compared, so the caller must ensure that same-named properties are assignable
        /// and have setters, or SetValue throws.
        /// </summary>
        public static TTarget To<TTarget>(object source) where TTarget : new()
        {
            if (source == null) return default(TTarget);

            // 获取源类型和目标类型的属性信息
            var sourceType = source.GetType();
            var sourceProps = sourceType.GetProperties();

            var target = new TTarget();
            var targetType = target.GetType();
            var targetProps = targetType.GetProperties();

            // 遍历源对象的所有属性
            foreach (var sourceProp in sourceProps)
            {
                string propName = sourceProp.Name;
                var propValue = sourceProp.GetValue(source);
                foreach (PropertyInfo prop in targetProps)
                {
                    var field = prop.Name;
                    if (propName == field)
                    {
                        prop.SetValue(target, propValue);
                        break;
                    }
                }
            }

            return target;
        }
    }
}
