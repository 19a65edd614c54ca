/*
 * Renders a modal form through RenderTreeBuilder where the user enters a name and description for
 * one of four kinds of catalogue entry, chosen by modalType, and posts the result through
 * IApiService. The parent controls visibility with showModal, and nothing is rendered while it is
 * false. Typing updates newItemTen and newItemMota through two-way bindings. The confirm button
 * runs ConfirmAddNewItem, which checks the name, builds the entity with a fresh Guid and posts it
 * to the endpoint whose name matches modalType. CloseModal then clears the local showModal and
 * modalType so the next render is empty.
 */
using Admin.Components.Layout;
using Admin.Service.IService;
using API.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;

namespace Admin.Components.Pages.QuanLySanPham
{
    public class ThemDanhMuc : ComponentBase
    {
        // Parameters to be passed from parent
        [Parameter] public bool showModal { get; set; }
        /// <summary>
        /// Picks both the heading text and, in ConfirmAddNewItem, the entity class and endpoint; a
        /// value matching none of the four cases posts nothing but still closes the modal.
        /// </summary>
        [Parameter] public string modalType { get; set; } = "";
        /// <summary>
        /// Only the value "add" leads to a post; any other value labels the button "Sửa", and
        /// confirming just closes the modal.
        /// </summary>
        [Parameter] public string type { get; set; } = "add" ;

        [Inject]
        private IApiService apiService { get; set; }
        // Local state for the component
        private string newItemTen = "";
        private string newItemMota = "";
        /// <summary>
        /// Set only when the name check in ConfirmAddNewItem fails; it is shown above the inputs
        /// with the success-message class.
        /// </summary>
        private string successMessage = "";
        private bool showSuccessMessage = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning before any frame is added renders the component as empty, while all field
            // values are kept.
            if (!showModal)
            {
                return;
            }

            // Sequence numbers are fixed literals so Blazor's diff can match frames across
            // renders; they must stay unique and in source order, including 7–9, which exist only
            // when the message is shown.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-overlay");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "modal-box");

            builder.OpenElement(4, "h4");
            builder.AddMarkupContent(5, "Thêm mới ");
            builder.AddContent(6, modalType);
            builder.CloseElement();

            if (showSuccessMessage)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "success-message");
                builder.AddContent(9, successMessage);
                builder.CloseElement();
            }

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "form-group");
            builder.AddMarkupContent(12, "<label>Tên</label>\r\n");
            builder.OpenComponent<InputText>(13);
            builder.AddComponentParameter(14, "class", "form-control");
            // Value, ValueChanged and ValueExpression together are what @bind-Value expands to;
            // InputText uses ValueExpression to identify the bound field.
            builder.AddComponentParameter(15, "Value", newItemTen);
            builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => newItemTen = value));
            builder.AddComponentParameter(17, "ValueExpression", (Expression<Func<string>>)(() => newItemTen));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n");

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "form-group");
            builder.AddMarkupContent(21, "<label>Mô tả</label>\r\n");
            builder.OpenComponent<InputTextArea>(22);
            builder.AddComponentParameter(23, "class", "form-control");
            builder.AddComponentParameter(24, "rows", "3");
            builder.AddComponentParameter(25, "Value", newItemMota);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => newItemMota = value));
            builder.AddComponentParameter(27, "ValueExpression", (Expression<Func<string>>)(() => newItemMota));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "text-end");
            builder.OpenElement(31, "button");
            builder.AddAttribute(32, "class", "btn btn-secondary");
            // Creating the callback with this as receiver makes the component re-render after the
            // handler runs.
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseModal));
            builder.AddMarkupContent(34, "Hủy");
            builder.CloseElement();
            builder.AddMarkupContent(35, "\r\n");
            builder.OpenElement(36, "button");
            builder.AddAttribute(37, "class", "btn btn-primary");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmAddNewItem));
            builder.AddContent(39, type == "add" ? "Thêm" : "Sửa");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Only this component's copies of the parameters change and no callback tells the parent;
        /// the next parameter set from the parent replaces both values.
        /// </summary>
        private void CloseModal()
        {
            showModal = false;
            modalType = "";
        }

        private async Task ConfirmAddNewItem()
        {
            // A null, empty or whitespace-only name shows the error, keeps the modal open and
            // posts nothing.
            if (string.IsNullOrWhiteSpace(newItemTen))
            {
                successMessage = $"❌ Lỗi khi thêm {modalType}";
                showSuccessMessage = true;
                return;
            }

            // The Guid is generated before the type check, so it goes unused when type is not
            // "add".
            var newId = Guid.NewGuid();
            if (type== "add")
            {
                // Add logic based on modal type
                switch (modalType)
                {
                    case "TheLoai":
                        var theLoai = new TheLoai
                        {
                            Id = newId,
                            Ten = newItemTen,
                            Mota = newItemMota
                        };
                        await apiService.PostAsync<TheLoai, TheLoai>("TheLoai", theLoai);
                        break;

                    case "ThuongHieu":

                        var thuongHieu = new ThuongHieu
                        {
                            Id = newId,
                            Ten = newItemTen,
                            Mota = newItemMota
                        };
                        await apiService.PostAsync<ThuongHieu, ThuongHieu>("ThuongHieu", thuongHieu);
                        break;

                    case "NhaCungCap":

                        var nhaCungCap = new NhaCungCap
                        {
                            Id = newId,
                            Ten = newItemTen,
                            Mota = newItemMota
                        };
                        await apiService.PostAsync<NhaCungCap, NhaCungCap>("NhaCungCap", nhaCungCap);
                        break;

                    case "DongGoi":

                        var dongGoi = new DongGoi
                        {
                            Id = newId,
                            Ten = newItemTen,
                            Mota = newItemMota
                        };
                        await apiService.PostAsync<DongGoi, DongGoi>("DongGoi", dongGoi);
                        break;
                }
            }

            // Reached on every path past the name check, including an unmatched modalType or a
            // type other than "add".
            CloseModal();
            StateHasChanged();
        }
    }
}
