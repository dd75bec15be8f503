/*
 * Takes one untyped data object when a model update is delivered.
 */
namespace mmvc.model.eventdelegate
{
    public delegate void ModelUpdate(object data);
}
