using System.Configuration;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Common
{
    /// <summary>
    /// The console's data on PostgreSQL: tables and views are named as the classes, columns as the
    /// properties; the connection string is DataModel in App.config.
    /// </summary>
    public class DataModel : DbContext
    {
        public DbSet<OperatorRole> OperatorRoles { get; set; }
        public DbSet<OperatorLogin> OperatorLogins { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<Workload> Workloads { get; set; }
        public DbSet<CustomerWorkloadBag> CustomerWorkloadBags { get; set; }
        public DbSet<InventoryItemTypeSize> InventoryItemTypeSizes { get; set; }
        public DbSet<InventoryItemType> InventoryItemTypes { get; set; }
        public DbSet<Invoice> Invoices { get; set; }
        public DbSet<InvoiceItem> InvoiceItems { get; set; }
        public DbSet<Dispatch> Dispatches { get; set; }
        public DbSet<vwWorkloadStatusReportWithCount> vwWorkloadStatusReportWithCounts { get; set; }
        public DbSet<vwCustomerBagsWaitingCounting> vwCustomerBagsWaitingCountings { get; set; }
        public DbSet<vwPackagesReadyForDispatch> vwPackagesReadyForDispatches { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["DataModel"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<vwWorkloadStatusReportWithCount>().HasNoKey();
            modelBuilder.Entity<vwCustomerBagsWaitingCounting>().HasNoKey();
            modelBuilder.Entity<vwPackagesReadyForDispatch>().HasNoKey();
            foreach (var entityType in modelBuilder.Model.GetEntityTypes())
            {
                entityType.SetTableName(entityType.ClrType.Name);
            }
        }

        /// <summary>Gives the customer's bag to the operator; no row when the bag is not that customer's.</summary>
        public IQueryable<CustomerWorkloadBag> AcceptCustomerBag(int customerId, string uniqueReference, int operatorLoginId)
        {
            return CustomerWorkloadBags.FromSqlRaw("SELECT * FROM \"AcceptCustomerBag\"({0}, {1}, {2})", customerId, uniqueReference, operatorLoginId);
        }

        /// <summary>The workload's invoice, created on the first call.</summary>
        public IQueryable<Invoice> GenerateInvoiceFromWorkloadCounts(int workloadId, int operatorLoginId)
        {
            return Invoices.FromSqlRaw("SELECT * FROM \"GenerateInvoiceFromWorkloadCounts\"({0}, {1})", workloadId, operatorLoginId);
        }
    }
}
