/*
 * Runs the DataAnnotations attributes of any object and hands back every failure as a list; an
 * empty list means the object passed.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Evmetra.Xamarin.Core
{
    public static class Validation
    {
        /// <summary>
        /// 檢查 ViewModel 的 DataAnnotations，傳回所有未通過的結果
        /// </summary>
        public static List<ValidationResult> ValidViewModel(object viewModel)
        {
            var results = new List<ValidationResult>();
            // Passing true checks every attribute, not only Required; the bool result is dropped
            // because the list already carries the outcome.
            Validator.TryValidateObject(viewModel, new ValidationContext(viewModel), results, true);
            return results;
        }
    }
}
