/*
 * Plain entity classes mapped by DataModel, plus two enums whose integer values are stored in
 * status columns. Workload.WorkloadStatusId holds a WorkflowStatusEnum value and
 * Dispatch.DispatchStatusId a DispatchStatusEnum value, and the forms cast between them. The three
 * classes named vw map keyless views, and CustomerLogin and CustomerWorkloadBag load their
 * navigation through an injected LazyLoader delegate.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common
{
    /// <summary>
    /// CountCustomersLaundry moves a workload from Collected to BaggedWeighted, and PackageForm
    /// moves BaggedWeighted or Dispatched ones to Packaged; the numbers are stored, so renumbering
    /// changes the meaning of existing rows.
    /// </summary>
    public enum WorkflowStatusEnum { Collected = 1, BaggedWeighted = 2, Dispatched = 3, Packaged = 4 }

    /// <summary>
    /// BagForm creates dispatches as Packged, and DispatchForm moves them to Invoiced and then to
    /// Dispatched.
    /// </summary>
    public enum DispatchStatusEnum { Packged = 1, Invoiced = 2, Dispatched = 3 }

    public class OperatorRole
    {
        public int OperatorRoleId { get; set; }
        public string RoleName { get; set; }
    }

    public class OperatorLogin
    {
        public int OperatorLoginId { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int OperatorRoleId { get; set; }
        /// <summary>
        /// Filled only when a query includes it, as the login query in LoginForm does.
        /// </summary>
        public OperatorRole OperatorRole { get; set; }
    }

    public class Customer
    {
        public int CustomerId { get; set; }
        public string Name { get; set; }
    }

    public class CustomerLogin
    {
        /// <summary>
        /// Backing field, so the Customer getter can run the lazy loader before returning it.
        /// </summary>
        private Customer customer;

        public int CustomerLoginId { get; set; }
        public int CustomerId { get; set; }
        public Customer Customer { get { LazyLoader?.Invoke(this, nameof(Customer)); return customer; } set { customer = value; } }
        /// <summary>
        /// EF Core can inject a loader into a private Action&lt;object, string&gt; property with
        /// this name; on objects built in code it stays null, and the getter then just returns the
        /// field.
        /// </summary>
        private Action<object, string> LazyLoader { get; set; }
    }

    public class Workload
    {
        public int WorkloadId { get; set; }
        public int CustomerId { get; set; }
        public int WorkloadStatusId { get; set; }
    }

    public class CustomerWorkloadBag
    {
        private CustomerLogin customerLogin;

        /// <summary>
        /// The attribute is needed because WorkloadBagId matches neither Id nor
        /// CustomerWorkloadBagId, so the key convention would not find it.
        /// </summary>
        [Key]
        public int WorkloadBagId { get; set; }
        public int WorkloadId { get; set; }
        public int CustomerLoginId { get; set; }
        public int OperatorLoginId { get; set; }
        public string UniqueReference { get; set; }
        /// <summary>
        /// Same lazy-load pattern as CustomerLogin.Customer: the bag's customer login is loaded on
        /// first read.
        /// </summary>
        public CustomerLogin CustomerLogin { get { LazyLoader?.Invoke(this, nameof(CustomerLogin)); return customerLogin; } set { customerLogin = value; } }
        private Action<object, string> LazyLoader { get; set; }
    }

    public class InventoryItemTypeSize
    {
        public int InventoryItemTypeSizeId { get; set; }
        public string Size { get; set; }
    }

    public class InventoryItemType
    {
        public int InventoryItemTypeId { get; set; }
        public string ItemType { get; set; }
        public int InventoryItemTypeSizeId { get; set; }
        public InventoryItemTypeSize InventoryItemTypeSize { get; set; }
    }

    public class Invoice
    {
        public int InvoiceId { get; set; }
        public int WorkloadId { get; set; }
        public int OperatorLoginId { get; set; }
    }

    public class InvoiceItem
    {
        public int InvoiceItemId { get; set; }
        public int InvoiceId { get; set; }
        public int InventoryItemTypeId { get; set; }
        public int ItemCount { get; set; }
    }

    public class Dispatch
    {
        public int DispatchId { get; set; }
        public int WorkloadId { get; set; }
        public int DispatchStatusId { get; set; }
        public int OperatorLoginId { get; set; }
    }

    public class vwWorkloadStatusReportWithCount
    {
        public int WorkloadStatusId { get; set; }
        public string Status { get; set; }
        public int Customers { get; set; }
        public int Bags { get; set; }
        public int Items { get; set; }
    }

    public class vwCustomerBagsWaitingCounting
    {
        public int CustomerId { get; set; }
        public string Name { get; set; }
        public int BagCount { get; set; }
    }

    /// <summary>
    /// Rows that BagForm lists, with Name shown as the Customer column.
    /// </summary>
    public class vwPackagesReadyForDispatch
    {
        public int WorkloadId { get; set; }
        public int CustomerId { get; set; }
        public string Name { get; set; }
    }
}
