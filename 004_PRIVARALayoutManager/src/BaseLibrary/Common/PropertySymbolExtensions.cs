using System;
using System.Linq.Expressions;

namespace BaseLibrary.Common
{
    public static class PropertySymbolExtensions
    {
        /// <summary>
        /// The name of the property that the expression reads: this.GetPropSym(o => o.Source)
        /// gives "Source".
        /// </summary>
        public static string GetPropSym<TSrc, TProp>(this TSrc source, Expression<Func<TSrc, TProp>> expression)
        {
            return ((MemberExpression)expression.Body).Member.Name;
        }
    }
}
