using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;

namespace torneTec.ZalmeRa.ARConverter
{
    /// <summary>
    /// This class provides support for the observer pattern, by implementing the PropertyChanged event.
    /// </summary>
    /// <remarks>
    /// Examples
    /// <code>
    /// class Contact: PropertyChangedBase
    /// {
    ///   string _name;            
    ///   public String Name
    ///   {
    ///       get { return _name; }
    ///       set
    ///       {
    ///          _name = value;          
    ///          OnPropertyChanged(() => Name);
    ///       }
    ///   }    
    /// }
    /// </code>
    /// </remarks>
    public class PropertyChangedBase: INotifyPropertyChanged
    {
        #region Implementation
        /// <summary>
        /// Observer Pattern
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged =
          delegate { };

        /// <summary>
        /// Takes the property name from a lambda such as () =&gt; Name, raising 'Name'; a body that
        /// is not a member access throws InvalidCastException at the cast.
        /// </summary>
        public void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var property = (MemberExpression) propertyExpression.Body;
            OnPropertyChanged(property.Member.Name);
        }

        public void OnPropertyChanged(string propertyName)
        {
            // The empty default handler keeps the event non-null, so raising it needs no
            // subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Matches the PropertyChangedEventHandler signature, so it can be subscribed to another
        /// object's event to raise the same property name from this object.
        /// </summary>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Assigns and notifies only when the values differ by object.Equals, so setting the same
        /// value, or null over null, raises nothing.
        /// </summary>
        public void SetValue<T>(ref T refValue, T newValue, Expression<Func<T>> propertyExpression)
        {
            if (!Equals(refValue, newValue))
            {
                refValue = newValue;
                OnPropertyChanged(propertyExpression);
            }
        }

        /// <summary>
        /// Uses the same change test but calls the given action instead of raising by name, so one
        /// change can notify several properties or run other work.
        /// </summary>
        public void SetValue<T>(ref T refValue, T newValue, Action valueChanged)
        {
            if (!Equals(refValue, newValue))
            {
                refValue = newValue;
                valueChanged();
            }
        }


        /// <summary>
        /// Conditional on DEBUG, so calls to it are removed from builds without that symbol; it
        /// throws ArgumentException when its type test holds.
        /// </summary>
        [Conditional("DEBUG")]
        internal void VerifyPropertyExpression<T>(Expression<Func<T>> propertyExpression, MemberExpression property)
        {
            if( property.Member.GetType().IsAssignableFrom(typeof(System.Reflection.PropertyInfo)))
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, 
                    "Invalid Property Expression {0}", propertyExpression));
        }

        #endregion
    }
}
