// Stand-in for the ACL UI framework's ACL.CSS, which no registry serves: named styles and the CSS
// rules made of them. Only what the program in src/tests calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ACL.CSS
{
    /// <summary>
    /// A CSS class, named after the type and the static field that hold it.
    /// </summary>
    public class Style
    {
        public Style(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Declaration
    {
        public Declaration(string property, string value)
        {
            Property = property;
            Value = value;
        }

        public string Property { get; }
        public string Value { get; }
    }

    public class Rule
    {
        public Rule(Style style, Declaration[] declarations)
        {
            Style = style;
            Declarations = declarations;
        }

        public Style Style { get; }
        public Declaration[] Declarations { get; }

        public override string ToString()
        {
            return "." + Style.Name + " { " + string.Concat(Declarations.Select(d => d.Property + ": " + d.Value + "; ")) + "}";
        }
    }

    /// <summary>
    /// The framework's own rules, which come before an application's.
    /// </summary>
    public class DefaultStyles
    {
        public static Style Text, Input;

        private Rule[] Rules =>
            DOM.RuleSet(
                DOM.Def(Text, DOM.Color("black")),
                DOM.Def(Input, DOM.Width("10rem")));
    }

    public static class DOM
    {
        /// <summary>
        /// Gives each static Style field of T a Style named after T and the field.
        /// </summary>
        public static void RegisterStyles<T>()
        {
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.FieldType == typeof(Style)) f.SetValue(null, new Style(typeof(T).Name + "_" + f.Name));
        }

        /// <summary>
        /// The rules that the object's own type declares in its Rules property.
        /// </summary>
        public static IEnumerable<Rule> GetRulesOfType(this object styles)
        {
            return (Rule[])styles.GetType().GetProperty("Rules", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(styles);
        }

        public static Rule[] RuleSet(params Rule[] rules) => rules;
        public static Rule Def(Style style, params Declaration[] declarations) => new Rule(style, declarations);
        public static Declaration BackgroundColor(string value) => new Declaration("background-color", value);
        public static Declaration Color(string value) => new Declaration("color", value);
        public static Declaration Width(string value) => new Declaration("width", value);
        public static Declaration Height(string value) => new Declaration("height", value);
        public static Declaration BorderRadius(string value) => new Declaration("border-radius", value);
        public static Declaration Padding(string value) => new Declaration("padding", value);
        public static Declaration MarginBottom(string value) => new Declaration("margin-bottom", value);
        public static Declaration Transition(string value) => new Declaration("transition", value);
    }
}
