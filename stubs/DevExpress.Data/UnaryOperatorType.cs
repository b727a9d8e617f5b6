// Stand-in for DevExpress.Data (DevExpress.Data.Filtering.UnaryOperatorType): the kind of a unary
// filter operator that Internal/CriteriaOperatorMapperContracts.cs hands to its mappers. No file of
// this part reads a particular value, so none is declared.
namespace DevExpress.Data.Filtering {
	public enum UnaryOperatorType {
	}
}
